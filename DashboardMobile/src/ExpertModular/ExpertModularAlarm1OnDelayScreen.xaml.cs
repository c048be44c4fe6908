using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnDelayScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();            // List view for the On Delays


        /// <summary>
        /// Builds the 27-row list once; the stored device value is used as an index into the names,
        /// so value 0 is "0 sec." and value 26 is "1 hour".
        /// </summary>
        public ExpertModularAlarm1OnDelayScreen (QuickLinkEncoderDecoder UsedDecoder)
        {                                                                           // Create page
            InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value is outside 0-26, so no row is ticked and the list
            // scrolls to the top.
            int CurrentlySetSpot = 0;
            string[] OnDelaySettingNames = { "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.",
            "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.",
            "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.", "10 min.", "15 min.", "20 min.",
            "25 min.", "30 min.", "40 min.", "50 min.", "1 hour"};                  // On Delay Setting list
            bool Value = false;
            // The bound 27 must match the length of OnDelaySettingNames; a longer loop would index
            // past the array.
            for(short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OnDelay == i)
                {
                    Value = true;
                    CurrentlySetSpot = i;
                }
                else
                {
                    Value = false;
                }
                // The row index doubles as the value written back to the device, so reordering the
                // names changes what is stored.
                dataRange.Items.Add(new ValueAndVisible(OnDelaySettingNames[i], Value, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(CurrentlySetSpot), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)                               // Return to screen back button clicked
        {                                                                           // Retrn to screen
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)              // List view item selected
        {
            ValueAndVisible UpdatedSetting = e.Item as ValueAndVisible;

            // Tapping the already-ticked row does nothing, so the setup is not marked for
            // resending.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnDelay != UpdatedSetting.FunctionValue)
            {                                                                       // If the setting is different that what is currently set
                foreach (ValueAndVisible t in dataRange.Items)
                {                                                                   // Then set all the visible checks to not visible to reset
                    // Matches by display text, which works because every name in the list is
                    // distinct.
                    if (UpdatedSetting.StringValue == t.StringValue)
                    {                                                               // But set the item selected to visible again to indicate selected
                        t.isVisible = true;
                    }
                    else
                    {
                        t.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnDelay = UpdatedSetting.FunctionValue;
                // Written after the new value so the whole setup, including it, is sent out.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;                  // Change the device setting to the new setting and make sure the entire setup is sent out
            }
        }
    }
}
