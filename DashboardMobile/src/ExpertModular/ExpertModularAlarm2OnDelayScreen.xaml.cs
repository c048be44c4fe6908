/*
 * Lists alarm 2 on-delay choices from 0 seconds to 1 hour, marks the device's current choice and
 * scrolls it into view. Tapping another entry moves the mark to it, stores its index in the
 * decoder's device data and flags the setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnDelayScreen : ContentPage
    {
        /// <summary>
        /// Decoder passed in by the caller; the tap handler writes the chosen delay through it.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularAlarm2OnDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored delay matches no index, so the list then scrolls to the
            // first entry.
            int SelectedDelay = 0;
            string[] DelayList =
            {
                "0 sec.",
                "5 sec.",
                "10 sec.",
                "15 sec.",
                "30 sec.",
                "45 sec.",
                "1 min.",
                "1 min. 30 sec.",
                "2 min.",
                "2 min. 30 sec.",
                "3 min.",
                "3 min. 30 sec.",
                "4 min.",
                "4 min. 30 sec.",
                "5 min.",
                "6 min.",
                "7 min.",
                "8 min.",
                "9 min.",
                "10 min.",
                "15 min.",
                "20 min.",
                "25 min.",
                "30 min.",
                "40 min.",
                "50 min.",
                "1 hour"
            };
            bool isVisibleTrSt = false;
            // Each row's FunctionValue is its index in DelayList, so the device stores an index
            // rather than a duration: a stored 6 marks "1 min.".
            for (short i = 0; i < DelayList.Length; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OnDelay == i)
                {
                    isVisibleTrSt = true;
                    SelectedDelay = i;
                }
                else
                {
                    isVisibleTrSt = false;
                }
                dataRange.Items.Add(new ValueAndVisible(DelayList[i], isVisibleTrSt, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            // ElementAt assumes dataRange.Items holds exactly the rows added above, in the same
            // order.
            listView.ScrollTo((dataRange.Items.ElementAt(SelectedDelay)), ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        /// <summary>
        /// The field initializer runs before the constructor body, so the list already exists when
        /// rows are added.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible visiblevalue = e.Item as ValueAndVisible;
            // Tapping the row that is already chosen changes nothing and leaves SetupChanged as it
            // was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnDelay != visiblevalue.FunctionValue)
            {
                foreach (ValueAndVisible existingvalue in dataRange.Items)
                {
                    // Rows are matched by display text, and each text is unique, so exactly one
                    // row ends up marked.
                    if (visiblevalue.StringValue == existingvalue.StringValue) existingvalue.isVisible = true;
                    else existingvalue.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnDelay = visiblevalue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
