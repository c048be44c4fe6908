/*
 * Lets the user pick the device's alarm 1 off value from 0 to 99. The constructor builds one list
 * item per value, flags the item that equals the device's current value and centres the list on
 * it. Tapping a different item moves the flag, writes the new value to the decoder's device and
 * sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueSoCScreen : ContentPage
    {
        // Decoder with received info about datadump and with real time update 
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();


        public ExpertModularAlarm1OffValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // Make NavigationBar invisible. 
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the current value is outside 0..99, so the list then opens at the top
            // with no item flagged.
            int index = 0;
            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    // Items are added in value order, so a value is also its list position; a
                    // current value of 42 scrolls to the 43rd item.
                    index = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);
        }

        /// <summary>
        ///     Button return to previous page.
        /// </summary>
        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            // Return to previous page
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible selectedRangeItem = e.Item as ValueAndVisible;
            // Tapping the value that is already set changes neither the device nor any flag.
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue != selectedRangeItem.FunctionValue)
            {
                foreach (ValueAndVisible rangeItem in dataRange.Items)
                {
                    // After this loop, only the tapped item keeps its flag.
                    if (selectedRangeItem.IntValue == rangeItem.IntValue)
                    {
                        rangeItem.isVisible = true;
                    }
                    else
                    {
                        rangeItem.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = selectedRangeItem.FunctionValue;
                // Set only inside this branch, so it is raised only when the value actually
                // changes.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
