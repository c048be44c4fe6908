/*
 * Offers a picker of values 0 to 99 for the device's Alarm1OnValue, marking the stored value as
 * visible and scrolling it to the center. Tapping a different entry moves the visible mark to the
 * tapped item, writes its value back to the device and flags the setup as changed. The back
 * handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueSoCScreen : ContentPage
    {
        /// <summary>
        /// Decoder whose UsedDevice supplies the alarm value read at construction and receives the
        /// value written on tap.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm1OnValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value lies outside 0–99, so the list then centers the first
            // entry.
            int number = 0;
            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    number = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }

            // Bind the list view.
            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(number), ScrollToPosition.Center, false);

        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedItem = e.Item as ValueAndVisible;

            // Tapping the already stored value does nothing, so SetupChanged is not raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != tappedItem.FunctionValue)
            {
                foreach (ValueAndVisible returnTapResult1 in dataRange.Items)
                {
                    if (tappedItem.IntValue == returnTapResult1.IntValue)
                    {
                        returnTapResult1.isVisible = true;
                    }
                    else
                    {
                        returnTapResult1.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = tappedItem.FunctionValue;
                // Raised only after the new value has been stored on the device.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

                
            }


        }
    }
}
