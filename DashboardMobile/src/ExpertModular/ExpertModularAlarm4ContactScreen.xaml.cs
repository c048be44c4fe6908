/*
 * Shows the ten Alarm 4 contact choices, Off, Internal and External 1 to 8, in a list and lets the
 * user pick one for the device held by the shared decoder. Each choice is wrapped with a flag that
 * is true only for the device's current value, and the list scrolls to that choice. Tapping a
 * different choice moves the flag to it, stores its value on the device and sets SetupChanged to
 * 1.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4ContactScreen : ContentPage
    {
        /// <summary>
        /// Supplied by the caller; its UsedDevice is both read and written here.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        
        public ExpertModularAlarm4ContactScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // If the stored value is outside 0 to 9, this stays 0 and the list scrolls to Off.
            int Firstselected = 0;
            string[] ValueName = new string[] { "Off", "Internal", "External 1", "External 2", "External 3", "External 4", "External 5", "External 6", "External 7", "External 8" };
            bool FoundInitialvalue = false;
            // The loop index is both the array position and the stored value, so External 3 at
            // index 4 maps to 4.
            for (short index = 0; index < 10; index++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4Contact == index)
                {
                    FoundInitialvalue = true;
                    Firstselected = index;
                }
                else
                {
                    FoundInitialvalue = false;
                }
                dataRange.Items.Add(new ValueAndVisible(ValueName[index], FoundInitialvalue, (ushort)index));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(Firstselected), ScrollToPosition.Center, false);
        }
        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as ValueAndVisible;
            // Tapping the choice already stored does nothing and leaves SetupChanged unchanged.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Contact != selectedItem.FunctionValue)
            {
                foreach(var item in dataRange.Items)
                {
                    // Matching by label is enough because all ten labels differ, so exactly one
                    // item ends up flagged.
                    if(selectedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4Contact = (ushort)selectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
