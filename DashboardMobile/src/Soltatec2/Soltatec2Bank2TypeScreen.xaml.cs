/*
 * Lists the four bank-2 battery types, marks the one matching the device's stored
 * DataDump_Bank2BatteryType value as visible, and scrolls to it. Tapping a different entry moves
 * that mark, writes the entry's value back to the device held by the decoder, and sets
 * SetupChanged to 1. The back handler only pops the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2TypeScreen : ContentPage
    {

        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank2TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If no stored value matches, itemIndex stays 0 and the list scrolls to the first
            // entry.
            short itemIndex = 0;
            // Entries pair by position with batteryType, so a stored value of 2 marks "Flooded".
            ushort[] valueInterpreter = { 0, 1, 2, 3 };
            string[] batteryType = { "AGM", "Gel", "Flooded", "LiFePO4" };
            bool visble = false;
            for (short i = 0; i < 4; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2BatteryType == valueInterpreter[i])
                {
                    visble = true;
                    itemIndex = i;
                }
                else
                {
                    visble = false;
                }
                dataRange.Items.Add(new ValueAndVisible(batteryType[i], visble, valueInterpreter[i]));
            }
            listView.ItemsSource = dataRange.Items;
            var itemToScroll = dataRange.Items.ElementAt(itemIndex);
            listView.ScrollTo(itemToScroll, ScrollToPosition.Center, false);

        }

        private void ReturnToPage(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as ValueAndVisible;

            // Tapping the type already stored changes nothing and leaves SetupChanged as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2BatteryType != selectedItem.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Items are matched by display name; the four names differ, so exactly one
                    // item stays visible.
                    if (selectedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2BatteryType = selectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }


    }
}
