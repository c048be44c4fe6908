/*
 * Lets the user pick the bank 2 charging voltage from twelve options on the shared decoder's
 * device. The constructor builds the options and marks the stored one. A tap stores the chosen
 * option's index back on the device and flags the setup as changed.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2ChargeVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank2ChargeVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int IndexForSelected = 0;
            bool Visibilitycheck = false;
            // Each index 0 to 11 becomes one option whose FunctionValue is the index itself. The
            // stored setting is the index, not the voltage.
            for (short i = 0; i < 12; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2ChargingVoltage == i)
                {
                    Visibilitycheck = true;
                    IndexForSelected = i;
                }
                else
                {
                    Visibilitycheck = false;
                }
                // The device ID picks the scale. For 536 and 544 it runs 13.9 to 15.0 V in 0.1
                // steps, so index 11 gives 13.9 + 1.1 = 15.0. For 537 and 545 it runs 27.8 to 30.0
                // V in 0.2 steps.
                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case (536):
                    case (544):
                        dataRange.Items.Add(new ValueAndVisible((float)(13.9 + (i * 0.1)), Visibilitycheck, (UInt16)i));
                        break;
                    case (537):
                    case (545):
                        dataRange.Items.Add(new ValueAndVisible((float)(27.8 + (i * 0.2)), Visibilitycheck, (UInt16)i));
                        break;
                }
            }
            listView.ItemsSource = dataRange.Items;
            // Items are added in index order, so the stored index is also the list position to
            // centre on.
            listView.ScrollTo(dataRange.Items.ElementAt(IndexForSelected), ScrollToPosition.Center, false);
        }
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible selected = e.Item as ValueAndVisible;
            // Tapping the option that is already stored changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2ChargingVoltage != selected.FunctionValue)
            {
                foreach (ValueAndVisible DataValue in dataRange.Items)
                {
                    if (selected.FloatValue == DataValue.FloatValue)
                    {
                        DataValue.isVisible = true;
                    }
                    else{DataValue.isVisible = false;}
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2ChargingVoltage = selected.FunctionValue;
                // Marks the device setup as changed after the new index is written.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
