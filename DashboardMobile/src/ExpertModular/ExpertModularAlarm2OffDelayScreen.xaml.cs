/*
 * Builds a page listing 27 off-delay choices for alarm 2, marking the device's current value and
 * scrolling it to the center. Each entry's index is also the value stored on the device. Tapping a
 * different entry makes it the only marked one, writes its index into the shared device data and
 * raises the setup-changed flag.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OffDelayScreen : ContentPage
    {
        /// <summary>
        /// Shared with the caller; its UsedDevice is read here on construction and written on tap.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Bound to the list; isVisible marks the selected entry.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm2OffDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value matches no index 0 to 26, so the list then scrolls to
            // the first entry.
            UInt16 updateScroll = 0;

            // data range
            String[] valueName = {
                    "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.", "1 min.",
                    "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.",
                    "4 min.", "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.",
                    "10 min.", "15 min.", "20 min.", "25 min.", "30 min.", "40 min.", "50 min.", "1 hour"
            };

            Boolean selected = false;

            // For example, a stored value of 6 marks "1 min." and scrolls to it.
            for (short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OffDelay == i )
                {
                    selected = true;
                    updateScroll = (ushort)i;
                }
                else
                {
                    selected = false;
                }

                dataRange.Items.Add(new ValueAndVisible(valueName[i] , selected, (ushort)(i)));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(updateScroll) , ScrollToPosition.Center , false );
        }

        void ReturnToPage(System.Object sender, EventArgs e)
        {
            // Nothing is saved here because taps already wrote to the device.
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible src = e.Item as ValueAndVisible;

            // Re-tapping the current entry changes nothing and leaves the flag untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffDelay != src.FunctionValue)
            {
                foreach (ValueAndVisible Note in dataRange.Items)
                {
                    // Labels are all distinct, so exactly one entry stays marked.
                    if (src.StringValue == Note.StringValue)
                    {
                        Note.isVisible = true;
                    }
                    else
                    {
                        Note.isVisible = false;
                    }

                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffDelay = src.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 0x01;
            }
        }
    }
}
