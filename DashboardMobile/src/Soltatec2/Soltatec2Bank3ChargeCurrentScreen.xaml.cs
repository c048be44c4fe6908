/*
 * Shows a list of four bank-3 charge-current choices whose labels depend on the device ID, marks
 * the stored setting and scrolls it to the centre. Tapping a different row moves the mark, stores
 * that row's index on the device, writes the exit current back unchanged and sets SetupChanged to
 * 1. The decoder passed to the constructor is kept so the tap handler edits the same device.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3ChargeCurrentScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Each row's FunctionValue is its index i in ChargeAmps, so the stored setting is an index
        /// from 0 to 3, not an ampere value.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank3ChargeCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // If the stored value is not 0 to 3, no row is marked and this stays 0, so the first
            // row is centred.
            int ConnectCounter = 0;

            string[] ChargeAmps = new string[] { };

            bool usedbool = false;

            // For example, device 544 with a stored value of 2 marks and centres the "40A" row.
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 536:
                    ChargeAmps = new string[] { "5A", "10A", "20A", "40A" };
                    break;
                case 544:
                    ChargeAmps = new string[] { "5A", "20A", "40A", "60A" };
                    break;
                case 537:
                    ChargeAmps = new string[] { "5A", "10A", "15A", "20A" };
                    break;
                case 545:
                    ChargeAmps = new string[] { "5A", "10A", "20A", "30A" };
                    break;
            }

            // Exactly four levels are read, so an SOLRODOR_DeviceID matching no case leaves ChargeAmps
            // empty and ChargeAmps[0] throws IndexOutOfRangeException.
            for (short i = 0; i < 4; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent == i)
                {
                    usedbool = true;
                    ConnectCounter = i;
                }
                else
                    usedbool = false;

                dataRange.Items.Add(new ValueAndVisible(ChargeAmps[i], usedbool, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(ConnectCounter), ScrollToPosition.Center, animated: false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ValueAndVisible;
            // Tapping the row that is already stored changes nothing, so SetupChanged is not set.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent != item.FunctionValue)
            {
                // Rows are matched by label, and the labels in each table are distinct, so exactly
                // one row ends up marked.
                foreach (ValueAndVisible value in dataRange.Items)
                {
                    if (item.StringValue == value.StringValue)
                        value.isVisible = true;
                    else
                        value.isVisible = false;
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent = (ushort)item.FunctionValue;
                HomeScreenDecoder.UsedDevice.DataDump_Bank3ExitCurrent = HomeScreenDecoder.UsedDevice.DataDump_Bank3ExitCurrent;//Just to trigger the charge amps to update

                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
