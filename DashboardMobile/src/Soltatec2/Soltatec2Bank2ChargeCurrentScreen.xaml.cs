/*
 * Lists four bank 2 charge-current choices picked by device ID, marks the one matching the
 * device's stored index, and writes a tapped choice back to the shared device object. The
 * constructor fills the dataRange field's items and scrolls to the selection; the tap handler
 * moves the mark, stores the index and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2ChargeCurrentScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Items bound to listView; the constructor's local array of the same name shadows it,
        /// hence this.dataRange there.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank2ChargeCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int SelectedValueIndex = 0;
            string[] dataRange = new string[] { };
            bool TempBool = false;
            // The stored setting is an index into these four labels.
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 0x0218:
                    dataRange = new string[] { "5A", "10A", "20A", "40A" };
                    break;
                case 0x0220:
                    dataRange = new string[] { "5A", "20A", "40A", "60A" };
                    break;
                case 0x0219:
                    dataRange = new string[] { "5A", "10A", "15A", "20A" };
                    break;
                case 0x0221:
                    dataRange = new string[] { "5A", "10A", "20A", "30A" };
                    break;
            }
            for (Int16 i = 0; i < 4; i++)
            {
                // Position is compared with the stored index, so a stored 2 on device 0x0220 marks
                // "40A".
                if (UsedDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent == i) { TempBool = true; SelectedValueIndex = i; }
                else { TempBool = false; }
                this.dataRange.Items.Add(new ValueAndVisible(dataRange[i], TempBool,(ushort)i));
            }
            listView.ItemsSource = this.dataRange.Items;
            // Index stays 0 when no position matched the stored value.
            listView.ScrollTo(this.dataRange.Items.ElementAt(SelectedValueIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e) //Returns back to the previous screen
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is ValueAndVisible _info)
            {
                // Tapping the value already stored does nothing, so SetupChanged is not raised.
                if (HomeScreenDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent != _info.FunctionValue)
                {
                    foreach (var item in dataRange.Items)
                    {
                        // Matching is by label text; only the tapped item keeps its visible mark.
                        if (_info.StringValue == item.StringValue) { item.isVisible = true; }
                        else { item.isVisible = false; }
                    }
                    HomeScreenDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent = _info.FunctionValue;
                    HomeScreenDecoder.UsedDevice.DataDump_Bank2ExitCurrent = HomeScreenDecoder.UsedDevice.DataDump_Bank2ExitCurrent;
                    HomeScreenDecoder.UsedDevice.SetupChanged = (ushort)1;
                }
            }
        }
    }
}
