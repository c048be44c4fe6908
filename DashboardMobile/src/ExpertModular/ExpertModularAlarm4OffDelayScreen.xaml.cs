/*
 * Builds a page listing 27 fixed alarm-4 off-delay choices, from "0 sec." to "1 hour", and lets
 * the user pick one for the device held by the shared decoder. The constructor marks the entry
 * whose index equals the device's stored delay code and scrolls to it. A tap writes the chosen
 * code back to the device and raises its setup-changed flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffDelayScreen : ContentPage
    {
        /// <summary>
        /// Shared with the calling screen, so changes made here are seen there after this page
        /// closes.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm4OffDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int selctedItemIndex = 0;

            // A label's position is the delay code stored on the device; for example, index 6 is
            // "1 min.".
            string[] intList = { "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.","1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.", "10 min.", "15 min.", "20 min.", "25 min.", "30 min.", "40 min.", "50 min.", "1 hour" };

            bool isVis = false;

            // If the stored code is outside 0–26, no entry is marked and the selected index stays
            // 0, so the list scrolls to "0 sec.".
            for (short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OffDelay == i)
                {
                    isVis = true;
                    selctedItemIndex = i;
                }
                else
                {
                    isVis = false;
                }

                dataRange.Items.Add(new ValueAndVisible(intList[i], isVis, (ushort)i));
            }


            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(selctedItemIndex), ScrollToPosition.Center, false);

        }

        void ReturnToPage(object sender, EventArgs e)
        {

            // The pop is not awaited, so the handler returns before navigation finishes.
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;

            // Tapping the entry that is already selected changes nothing and leaves the
            // setup-changed flag untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffDelay != item.FunctionValue)
            {
                foreach (ValueAndVisible val in dataRange.Items)
                {
                    // Labels are all distinct, so matching on text marks exactly the tapped entry.
                    if (item.StringValue == val.StringValue)
                    {
                        val.isVisible = true;
                    }
                    else
                    {
                        val.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffDelay = item.FunctionValue;

                // Setting this flag records that the device setup now differs.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
