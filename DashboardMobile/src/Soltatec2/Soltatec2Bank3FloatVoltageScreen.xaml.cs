/*
 * Builds a scrollable pick list of eleven float-voltage steps for bank 3, chosen by the device ID,
 * and marks the step whose index matches the device's stored value. The list opens scrolled to
 * that step. Tapping a different step moves the mark to it, writes its index back to the shared
 * device object and sets its SetupChanged flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3FloatVoltageScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank3FloatVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int ValueCorrectPosition = 0;
            bool selectionValue = false;
            // Index i runs 0 to 10: IDs 0x218/0x220 give 13.0 to 14.0 in 0.1 steps, and
            // 0x219/0x221 give 26.0 to 28.0 in 0.2 steps, so i = 5 gives 13.5 or 27.0.
            for (short i = 0; i < 11; i++)
            {

                if (UsedDecoder.UsedDevice.DataDump_Bank3FloatVoltage == i)
                {
                    selectionValue = true;
                    // Kept so the list can open centred on the stored step.
                    ValueCorrectPosition = i;
                }
                else
                {
                    selectionValue = false;
                }

                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        dataRange.Items.Add(new ValueAndVisible((float)(13.0 + i * 0.1), selectionValue, (ushort)i));
                        break;
                    case 0x219:
                    case 0x221:
                        dataRange.Items.Add(new ValueAndVisible((float)(26.0 + i * 0.2), selectionValue, (ushort)i));
                        break;
                }
            }
            listView.ItemsSource = dataRange.Items; //komplettes Menü

            // Scrolls without animation so the page opens already on the current step.
            listView.ScrollTo(dataRange.Items.ElementAt(ValueCorrectPosition), ScrollToPosition.Center, false);

        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ValueAndVisible;
            // Tapping the step already stored changes nothing and leaves SetupChanged alone.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3FloatVoltage != item.FunctionValue)
            {
                foreach (ValueAndVisible tempItem in dataRange.Items)
                {
                    // Steps are compared by displayed voltage, so only the tapped step keeps its
                    // visible mark.
                    if (item.FloatValue == tempItem.FloatValue)
                    {
                        tempItem.isVisible = true;
                    }
                    else
                    {
                        tempItem.isVisible = false;
                    }
                }               
                HomeScreenDecoder.UsedDevice.DataDump_Bank3FloatVoltage = item.FunctionValue;
                // Set only after the new index is stored, flagging that the device setup differs.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
