/*
 * Shows a page listing sixteen backlight timer choices, from Off through timed durations to On,
 * and marks the one matching the device's stored backlight timer value. The constructor builds the
 * list from the decoder's device state and scrolls to the marked entry. Tapping a different entry
 * moves the mark, writes its index back to the device and raises SetupChanged. The back handler
 * pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBacklightTimerScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBacklightTimerScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int tempIter = 0;

            String[] BacklightTimerString = new String[] { "Off", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.", "1 min.", 
                                                            "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", 
                                                            "4 min.", "4 min. 30 sec.", "5 min.", "On" };

            bool checkVisbile = false;

            for (short iter = 0; iter < 16; iter++)
            {
                // Each entry's index is its device value, so a stored value of 4 marks "30 sec."
                // as selected.
                if (UsedDecoder.UsedDevice.DataDump_BacklightTimer == iter)
                {
                    checkVisbile = true;

                    // If the stored value lies outside 0 to 15, no entry is marked and tempIter
                    // stays 0, so the list scrolls to "Off".
                    tempIter = iter;
                }
                else
                {
                    checkVisbile = false;
                }

                dataRange.Items.Add(new ValueAndVisible(BacklightTimerString[iter], checkVisbile, (ushort)iter));
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(tempIter), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var tappedItem = e.Item as ValueAndVisible;

            // Tapping the entry already selected changes nothing, so SetupChanged is raised only
            // when the value really differs.
            if (HomeScreenDecoder.UsedDevice.DataDump_BacklightTimer != tappedItem.FunctionValue)
            {
                foreach (ValueAndVisible temp in dataRange.Items)
                {
                    // Matching by display text works because each label in the list is distinct.
                    if (tappedItem.StringValue == temp.StringValue)
                    {
                        temp.isVisible = true;
                    }
                    else
                    {
                        temp.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_BacklightTimer = tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
