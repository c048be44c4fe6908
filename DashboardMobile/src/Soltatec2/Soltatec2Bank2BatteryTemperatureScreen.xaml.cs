/*
 * Shows the three bank 2 battery temperature compensation levels in a list, flags the entry
 * matching the device's stored setting and scrolls to it. The constructor builds the entries in
 * dataRange, and the tap handler reads them back against the same device object. Tapping a
 * different level moves the flag, stores its value on the device and marks the setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2BatteryTemperatureScreen : ContentPage
    {
        /// <summary>
        /// Holds one entry per level in index order 0 to 2, which the constructor's scroll-by-index
        /// depends on.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public Soltatec2Bank2BatteryTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the stored setting is outside 0 to 2, so no entry is flagged and the
            // list scrolls to "Low".
            int ActiveTempCompensation = 0;

            string[] TemperatureSettingLabels =
            {
                "Low",
                "Normal",
                "High"
            };

            string[] TemperatureSettingHelpTexts =
            {
                "Recommended for battery temperatures lower than 5°C",
                "Recommended for battery temperatures between 5°C and 30°C",
                "Recommended for battery temperatures higher than 30°C"
            };

            bool isVisible = false;

            // The index c is both the array index and the stored FunctionValue, so c = 2 gives
            // "High" with value 2.
            for (Int16 c = 0; c < 3; c++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2TemperatureCompensation == c)
                {
                    isVisible = true;
                    ActiveTempCompensation = c;
                }
                else
                {
                    isVisible = false;
                }

                dataRange.Items.Add(new ValueAndVisible(TemperatureSettingLabels[c], isVisible,
                    (UInt16) c, TemperatureSettingHelpTexts[c]));
            }

            this.listView.ItemsSource = dataRange.Items;


            this.listView.ScrollTo(dataRange.Items.ElementAt(ActiveTempCompensation),
                ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedItem = e.Item as ValueAndVisible;

            // Tapping the already active level changes nothing, so SetupChanged is raised only on
            // a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2TemperatureCompensation != selectedItem.FunctionValue)
            {
                foreach (ValueAndVisible vv in dataRange.Items)
                {
                    // The labels are distinct, so exactly one entry ends up flagged.
                    vv.isVisible = selectedItem.StringValue == vv.StringValue;
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank2TemperatureCompensation = selectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
