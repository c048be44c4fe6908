/*
 * Shows a picker for the device's bank 3 battery type, held by the shared decoder. The constructor
 * pairs three labels with numeric codes, flags the entry whose code equals the device's current
 * value and scrolls to it. Tapping a different entry moves the flag to it, writes its code back to
 * the device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank3TypeScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBank3TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // If the device value matches no code, index stays 0, no entry is flagged and the list
            // scrolls to the first item.
            int index = 0;
            // Codes and labels are paired by position, so both arrays must keep the same length
            // and order.
            ushort[] solar_charger_list = { 2000, 3000, 3200 };
            string[] solar_charger_string_list = { "Flooded", "Gel", "AGM" };
            bool visible = false;
            for (short loop = 0; loop < solar_charger_list.Length; loop++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3BatteryType == solar_charger_list[loop])
                {
                    visible = true;
                    index = loop;
                }
                else
                {
                    visible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(solar_charger_string_list[loop], visible, solar_charger_list[loop]));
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
            var clickedItem = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing and leaves SetupChanged
            // as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3BatteryType != clickedItem.FunctionValue)
            {
                foreach(var newEntry in dataRange.Items)
                {
                    if (clickedItem.StringValue == newEntry.StringValue)
                    {
                        newEntry.isVisible = true;
                    }
                    else
                    {
                        newEntry.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank3BatteryType = clickedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
