/*
 * Keeps a bindable list of alarms, each keyed by a ushort value and carrying a display string, a
 * bank number and a seen state. AlarmListUpdate supplies the property-change notification that
 * both alarms and the list raise so bound views refresh. AddElement and RemoveElement also raise
 * the list's own events, and AddElement counts one more unseen alarm. OnlyAddElement and
 * OnlyRemoveElement just edit the collection. Removal matches by value through a predicate
 * extension that removes every match.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Xamarin.Forms;

namespace Dashboard_Mobile
{
    public class AlarmListUpdate : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler changed = PropertyChanged;
            if (changed != null)
                changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class SOLRODORAlarm : AlarmListUpdate
    {
        private string AlarmString_Internal { get; set; }
        public ushort SOLRODORValue { get; set; }
        public int BankNumber { get; set; }
        public int IsSeenState { get; set; }

        private bool ShowAlarms_Internal { get; set; }

        public bool ShowAlarms
        {
            get => ShowAlarms_Internal;
            set 
            {
                ShowAlarms_Internal = value;
                OnPropertyChanged("ShowAlarms");
            }
        }

        public string AlarmString
        {
            get => AlarmString_Internal;
            set
            {
                AlarmString_Internal = value;
                OnPropertyChanged("AlarmString");
            }
        }

        public SOLRODORAlarm(string Alarm, ushort AlarmSOLRODOR, int banknum = 0)
        {
            AlarmString = Alarm;
            SOLRODORValue = AlarmSOLRODOR;
            BankNumber = banknum;

            IsSeenState = 0;
        }
    }
    public class AlarmList : AlarmListUpdate
    {
        public int NotSeenAlarms { get; set; }

        private ObservableCollection<SOLRODORAlarm> items;
        public ObservableCollection<SOLRODORAlarm> Items
        {
            get => items;
            set
            {
                items = value;
                OnPropertyChanged("Items");
            }
        }

        public event Action<SOLRODORAlarm> OnAlarmAddedToList;
        public event Action<int> OnAlarmRemovedFromList;

        public AlarmList()
        {
            Items = new ObservableCollection<SOLRODORAlarm>();
        }

        /// <summary>
        /// Each ShowAlarms setter raises its own change notification, so every bound alarm row
        /// updates separately.
        /// </summary>
        public void ChangeAlarms(bool state)
        {
            foreach (SOLRODORAlarm element in items)
            {
                element.ShowAlarms = state;
            }
        }

        public void AddElement(SOLRODORAlarm alarm)
        {
            NotSeenAlarms++;
            Items.Add(alarm);
            OnAlarmAddedToList(alarm);
        }

        public void OnlyAddElement(SOLRODORAlarm alarm)
        {
            Items.Add(alarm);
        }

        /// <summary>
        /// Every alarm sharing the value is removed, and OnAlarmRemovedFromList is raised once with
        /// that value only when at least one matched.
        /// </summary>
        public void RemoveElement(ushort SOLRODOR)
        {
            if (Items.Remove(x => x.SOLRODORValue == SOLRODOR) > 0)
                OnAlarmRemovedFromList(SOLRODOR);
        }

        public void OnlyRemoveElement(ushort SOLRODOR)
        {
            Items.Remove(x => x.SOLRODORValue == SOLRODOR);
        }
    }

    public static class ExtensionMethods
    {
        public static int Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // Matches are copied into a list first, since removing from the collection while Where
            // is still enumerating it would throw; the count returned is the number of matches, 0
            // when none.
            List<T> itemsToRemove = coll.Where(condition).ToList();

            foreach (T itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }
    }
}
