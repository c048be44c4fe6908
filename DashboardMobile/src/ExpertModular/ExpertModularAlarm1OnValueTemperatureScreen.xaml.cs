/*
 * Shows a scrolling list of 71 alarm-1 on-value choices for the decoder's device, each stored as a
 * code from 0 to 70 and displayed as that code minus 20. The row matching the device's current
 * code is marked and centred on open. Tapping another row moves the mark, writes its code to the
 * device and sets its setup-changed flag.
 */
using System;
using System.Linq;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm1OnValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If the current code is outside 0 to 70, no row is marked and the list centres on the
            // first row.
            int ItemTapped = 0;
            for (short j = 0; j < 71; j++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue == j)
                {
                    // Code 25, for example, displays as 5.
                    dataRange.Items.Add(new ValueAndVisible((short)(j-20),true, (ushort)j));
                    ItemTapped = j;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(j - 20), false, (ushort)j));
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(ItemTapped), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;
            // Re-tapping the already chosen row changes nothing and leaves the changed flag
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != item.FunctionValue)
            {        
                foreach (ValueAndVisible i in dataRange.Items)
                {
                    if (item.IntValue == i.IntValue)
                    {
                        i.isVisible = true;
                    }
                    else
                    {
                        i.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;        
            }
        }
    }
}
