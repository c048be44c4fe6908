/*
 * Shows an Off/On list for the device's show-time-remaining setting, marks the entry matching the
 * current value, and writes a tapped choice back to the device object held by the passed-in
 * decoder. The constructor builds the list and scrolls to the current entry. The tap handler moves
 * the marker and stores the new value only when it differs from the stored one.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowTimeRemainingScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularShowTimeRemainingScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int DataDump_Setting_Counter = 0;

            string[] DataDump_ShowTimeRemaining_Value = new string[2] { "Off", "On" };

            //Create Setting Object List
            bool BooleanValueForList = false;
            for (short i = 0; i < 2; i++)
            {
                // The stored setting is compared with the loop index, so 0 means "Off" and 1 means
                // "On"; any other value marks no item and leaves the counter at 0, scrolling to
                // "Off".
                if (UsedDecoder.UsedDevice.DataDump_ShowTimeRemaining == i)
                {
                    BooleanValueForList = true;
                    DataDump_Setting_Counter = i;
                }
                else
                {
                    BooleanValueForList = false;
                }
                // The index becomes FunctionValue, which the tap handler writes back to the device
                // unchanged.
                dataRange.Items.Add(new ValueAndVisible(DataDump_ShowTimeRemaining_Value[i], BooleanValueForList, (ushort)i));
            }
            //Send to ListView
            listView.ItemsSource = dataRange.Items;
            //Goto to selected item
            listView.ScrollTo(dataRange.Items.ElementAt(DataDump_Setting_Counter), ScrollToPosition.Center, false);
        }

        // ======================================== Back Page Buttons Start ========================================
        private void ReturnToPage(object sender, System.EventArgs e)
        {
            // No save step is needed, since each tap already writes to the device.
            Navigation.PopAsync();
        }
        // ======================================== Back Page Buttons End ========================================

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var tappedItem = e.Item as ValueAndVisible;

            // Tapping the entry already stored changes nothing and does not raise SetupChanged.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowTimeRemaining != tappedItem.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Items are matched by display text; "Off" and "On" differ, so exactly one
                    // item ends up visible.
                    if (tappedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_ShowTimeRemaining = tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
