/*
 * Offers twelve bank 1 charging-voltage choices, whose values depend on the device ID, and marks
 * the one matching the device's stored index. Tapping a different choice moves the mark and writes
 * its index back to the shared device object held by the decoder.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1ChargeVoltageScreen : ContentPage
    {
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public Soltatec2Bank1ChargeVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int IndexOfCurrentData = 0;
            bool CurrentDataCheck = false;
            // The loop index is both the list position and the value stored on the device, so list
            // order matches the stored setting.
            for (short i = 0; i < 12; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1ChargingVoltage == i)
                {
                    CurrentDataCheck = true;
                    IndexOfCurrentData = i;
                }
                else
                    CurrentDataCheck = false;
                // Steps are 0.1 V for 536/544 and 0.2 V for 537/545; i = 3 gives 14.2 V or 28.4 V.
                // Other IDs add no items.
                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        {
                            dataRange.Items.Add(new ValueAndVisible((float)(13.9 + i * 0.1), CurrentDataCheck, (ushort)i));
                        }
                        break;
                    case 537:
                    case 545:
                        {
                            dataRange.Items.Add(new ValueAndVisible((float)(27.8 + i * 0.2), CurrentDataCheck, (ushort)i));
                        }
                        break;
                }
            }
            listView.ItemsSource = dataRange.Items;
            // Scrolls without animation so the current setting is centred when the page opens.
            listView.ScrollTo(dataRange.Items.ElementAt(IndexOfCurrentData), ScrollToPosition.Center, false);
        }
        //------------------------------------------------------------------
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        //-------------------------------------------------------------------
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible val = e.Item as ValueAndVisible;
            // Tapping the already stored value changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1ChargingVoltage != val.FunctionValue)
            {
                // Items are matched by voltage, so only the tapped row ends up with isVisible
                // true.
                foreach (ValueAndVisible i in dataRange.Items)
                {
                    if (val.FloatValue == i.FloatValue)
                        i.isVisible = true;
                    else
                        i.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1ChargingVoltage = val.FunctionValue;
                // Marks the device setup as changed after the new index is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
