/*
 * Shows the 27 Alarm 3 on-delay choices as a list, marks the entry whose index equals the device's
 * stored DataDump_Alarm3OnDelay and centers it. Tapping a different entry moves the mark, writes
 * that entry's index back to the same device object and sets its SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnDelayScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can write to the same device the constructor read from.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm3OnDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 if the stored value is outside 0–26, so the list then scrolls to the first
            // row.
            int TmpShowSelect = 0;

            String[] AlarmOnDelay = {
                "0 sec.", "5 sec.", "10 sec.", "15 sec.", "30 sec.", "45 sec.", "1 min.", "1 min. 30 sec.",
                "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min.",
                "6 min.", "7 min.", "8 min.", "9 min.", "10 min.", "15 min.", "20 min.", "25 min.", "30 min.",
                "40 min.", "50 min.", "1 hour"};
            bool isVisible = false;
            // The index, not a time in seconds, becomes FunctionValue; for example "1 min." is at
            // index 6 and stores 6.
            for (short i = 0; i < 27; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm3OnDelay == i)
                {
                    isVisible = true;
                    TmpShowSelect = i;
                }
                else
                {
                    isVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(AlarmOnDelay[i], isVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo((ValueAndVisible)dataRange.Items.ElementAt(TmpShowSelect), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tapped = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnDelay != tapped.FunctionValue)
            {
                foreach (ValueAndVisible tVnA in dataRange.Items)
                {
                    // Rows are matched by their text, which is unique, so only the tapped row ends
                    // up marked.
                    if (tapped.StringValue == tVnA.StringValue)
                    {
                        tVnA.isVisible = true;
                    }
                    else
                    {
                        tVnA.isVisible = false;
                    }

                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnDelay = tapped.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
