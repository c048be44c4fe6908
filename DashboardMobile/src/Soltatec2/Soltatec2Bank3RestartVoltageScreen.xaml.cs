/*
 * Shows nine bank 3 restart-voltage choices as a list whose voltages depend on the device ID, then
 * marks the stored choice and scrolls to it. Tapping a different row moves the mark, writes that
 * row's index into the device data dump and sets SetupChanged to 1. ReturnToPage pops the page.
 */
using System;

using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3RestartVoltageScreen : ContentPage
    {
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public Soltatec2Bank3RestartVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // The stored index picks which row is marked and scrolled into view.
            int RowNum = 0;
            bool VisibleExits = false;
            for (short i = 0; i < 9; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3RestartVoltage == i)
                {
                    VisibleExits = true;
                    RowNum = i;
                }
                else
                {
                    VisibleExits = false;
                }
                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        // Index i maps to 12.5 + 0.1·i volts, so index 3 gives 12.8 and the range
                        // runs from 12.5 to 13.3.
                        dataRange.Items.Add(new ValueAndVisible((float)(12.5 + i * 0.1), VisibleExits, (ushort)i));
                        break;
                    case 537:
                    case 545:
                        // Steps of 0.2 from 25.0, so index 3 gives 25.6 and the range runs from
                        // 25.0 to 26.6.
                        dataRange.Items.Add(new ValueAndVisible((float)(25.0 + i * 0.2), VisibleExits, (ushort)i));
                        break;
                    default:
                        // Any other device ID adds no row for this index.
                        continue;
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(RowNum), ScrollToPosition.MakeVisible, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;
            // Acts only when the tapped row differs from the stored one, so re-tapping the current
            // value leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3RestartVoltage != item.FunctionValue)
            {
                foreach (ValueAndVisible checkitem in dataRange.Items)
                {
                    // Rows are matched by voltage, and every voltage in the list is distinct, so
                    // exactly one row stays marked.
                    if (item.FloatValue == checkitem.FloatValue)
                    {
                        checkitem.isVisible = true;
                    }
                    else
                    {
                        checkitem.isVisible = false;
                    }
                }

                // Stores the row index, not the voltage.
                HomeScreenDecoder.UsedDevice.DataDump_Bank3RestartVoltage = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
