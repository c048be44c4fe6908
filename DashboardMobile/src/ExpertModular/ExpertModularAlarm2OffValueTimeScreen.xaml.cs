/*
 * Lets the user pick a time setting from a list of 198 entries, from 1 min. to 24 hour, where each
 * entry's index is the value stored in the device's DataDump_Alarm2OffValue. The constructor
 * builds the labels, marks the entry that matches the current value and scrolls to it. A tap
 * writes the tapped entry's value back into the shared decoder's device and sets SetupChanged to
 * 1. The back handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OffValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm2OffValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 if the device value matches no index, so the list then scrolls to the first
            // entry and no entry is marked.
            int SelectedIndex = 0;
            bool IsSelected;
            string Name;

            for (short i = 0; i < 198; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OffValue == i)
                {
                    IsSelected = true;
                    SelectedIndex = i;
                }
                else
                {
                    IsSelected = false;
                }


                // Indexes 0 to 58 are whole minutes 1 to 59; from 59 on, each step adds 10
                // minutes, so index 60 gives remains 1, hours 1, minutes 10, "1 hour 10 min.", and
                // index 197 gives "24 hour".
                if (i < 59)
                {
                    Name = (i + 1).ToString() + " min.";
                }
                else
                {
                    int remains = (i - 59);
                    int hours = 1 + (remains / 6);
                    remains = (remains % 6) * 10;

                    Name = hours.ToString() + " hour";
                    if (remains != 0)
                    {
                        Name = Name + " " + remains.ToString() + " min.";
                    }
                }

                dataRange.Items.Add(new ValueAndVisible(Name, IsSelected, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(SelectedIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible dataRange = e.Item as ValueAndVisible;

            // Tapping the entry already chosen does nothing; otherwise the marks are moved by
            // matching labels, which are all different, so only the tapped entry stays visible.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue != dataRange.FunctionValue)
            {
                foreach (ValueAndVisible item in this.dataRange.Items)
                {
                    if (dataRange.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = dataRange.FunctionValue;
                // Set after the new value is written, marking the device setup as changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
