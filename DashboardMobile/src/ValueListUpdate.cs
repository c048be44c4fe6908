/*
 * Provides bindable items for value lists. ValueListUpdate raises PropertyChanged by name,
 * ValueAndVisible holds one value as a short, float or string together with a visibility flag and
 * a ushort function code, and ListOfValueAndVisible keeps those items in an ObservableCollection
 * for a list view to bind to. Each ValueAndVisible constructor fills only the value type it
 * receives, so the other two keep their defaults of 0, 0 and null.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Dashboard_Mobile
{
    public class ValueListUpdate : INotifyPropertyChanged
    {
        // Notify the BindingContext when a change is made. 
        public event PropertyChangedEventHandler PropertyChanged;
       
        // Helper Method for PropertyChanged
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class ValueAndVisible : ValueListUpdate
    {
        private short IntValue_Internal { get; set; }
        private float FloatValue_Internal { get; set; }
        private string StringValue_Internal { get; set; }
        private bool isVisible_Internal { get; set; }
        /// <summary>
        /// FunctionValue and Substring are plain auto-properties, so unlike the value and
        /// visibility properties, changing them later raises no PropertyChanged and bound views
        /// keep the old value.
        /// </summary>
        public ushort FunctionValue { get; set; }
        public string Substring { get; set; }

        public short IntValue 
        { 
            get
            {
                return IntValue_Internal;
            }
            set
            {
                IntValue_Internal = value;
                OnPropertyChanged("IntValue");
            }
        }

        public float FloatValue  
        { 
            get
            {
                return FloatValue_Internal;
            }
            set
            {
                FloatValue_Internal = value;
                OnPropertyChanged("FloatValue");
            }
        }

        public string StringValue 
        { 
            get
            {
                return StringValue_Internal;
            }
            set
            {
                StringValue_Internal = value;
                OnPropertyChanged("StringValue");
            }
        }

        public bool isVisible 
        { 
            get
            {
                return isVisible_Internal;
            }

            set
            {
                isVisible_Internal = value;
                OnPropertyChanged("isVisible");
            }

        }

        /// <summary>
        /// The constructors assign through the public setters, so PropertyChanged is raised, but no
        /// handler can be attached yet during construction, so nothing is notified.
        /// </summary>
        public ValueAndVisible(short value, bool isvisble, ushort functionvalue)
        {
            IntValue = value;
            isVisible = isvisble;
            FunctionValue = functionvalue;
        }

        public ValueAndVisible(float value, bool isvisble, ushort functionvalue)
        {
            FloatValue = value;
            isVisible = isvisble;
            FunctionValue = functionvalue;
        }

        public ValueAndVisible(string value, bool isvisble, ushort functionvalue)
        {
            StringValue = value;
            isVisible = isvisble;
            FunctionValue = functionvalue;
        }

        /// <summary>
        /// Only this overload sets Substring; the other three leave it null.
        /// </summary>
        public ValueAndVisible(string value, bool isvisble, ushort functionvalue, string substring)
        {
            StringValue = value;
            isVisible = isvisble;
            FunctionValue = functionvalue;
            Substring = substring;
        }
    }

    public class ListOfValueAndVisible : ValueListUpdate
    {
        private ObservableCollection<ValueAndVisible> items;

        /// <summary>
        /// Replacing Items raises PropertyChanged, so a bound list switches to the new collection;
        /// adding or removing items is reported by the ObservableCollection itself through
        /// CollectionChanged.
        /// </summary>
        public ObservableCollection<ValueAndVisible> Items
        {
            get { return items; }
            set 
            { 
                items = value;
                OnPropertyChanged("Items");
            }
        }
        public ListOfValueAndVisible()
        {
            // Starting with an empty collection keeps Items non-null unless a caller assigns null.
            Items = new ObservableCollection<ValueAndVisible>();
        }

    }
}
