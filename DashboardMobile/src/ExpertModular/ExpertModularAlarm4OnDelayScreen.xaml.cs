/*
 * Lets the user pick the alarm 4 on-delay for the device held by the shared
 * QuickLinkEncoderDecoder. The constructor uses each label's position as its stored code, marks
 * the entry matching the device's current code and centres the list on it. A tap on another entry
 * moves the mark, writes that entry's code back to the device and flags the setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dashboard_Mobile.ExpertModular;

namespace Dashboard_Mobile.ExpertModular
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnDelayScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Backs the list view; each entry's isVisible flag marks the current choice.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm4OnDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int index = 0;
            // A label's array index is the value stored on the device, so "1 min." is code 6 and
            // the order must not change.
            String[] HourRangeToDisplay =
            {
                "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.", "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.",
                "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min.", "6 min.", "7 min.", "8 min.", "9 min.", "10 min.",
                "15 min.", "20 min.", "25 min.", "30 min.", "40 min.", "50 min.",
                "1 hour"
            };
            bool isVisible = false;

            for (short i = 0; i < HourRangeToDisplay.Length; i++)
            {
                // If the stored code is outside 0 to 26, no entry is marked and index stays 0, so
                // the list opens at "0 sec.".
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OnDelay == i)
                {
                    isVisible = true;
                    index = i;
                }
                else
                {
                    isVisible = false;
                }

                dataRange.Items.Add(
                    new ValueAndVisible(
                        HourRangeToDisplay[i],
                        isVisible,
                        (ushort)i
                        )
                    );
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnDelay != selectedItem.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Labels are unique, so matching on text marks exactly the tapped entry.
                    if (selectedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnDelay = selectedItem.FunctionValue;
                // Marks the device setup as modified once the new code is stored; for example,
                // tapping "2 min." stores 8.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
