/*
 * Shows a picker of nine bank 1 restart voltages and writes the tapped choice back into the device
 * held by the shared decoder. The constructor builds the list from the device's stored index and
 * device ID, marks the current entry visible and centres it. Tapping another entry moves the
 * visible mark and sets SetupChanged to 1.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1RestartVoltageScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank1RestartVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored index is outside 0–8, so the list scrolls to the first
            // entry.
            int NumberToDisplay = 0;
            bool visible = false;
            // 12.5
            for (short ii = 0; ii < 9; ii++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1RestartVoltage == ii)
                {
                    visible = true;
                    NumberToDisplay = ii;
                }
                else
                {
                    visible = false;
                }
                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        // Steps of 0.1 from 12.5, so index 3 gives 12.8 and the range ends at
                        // 13.3.
                        dataRange.Items.Add(new ValueAndVisible((float)(12.5 + ((float)ii * 0.1)), visible, (ushort)ii));
                        break;
                    case 537:
                    case 545:
                        // Steps of 0.2 from 25, so index 3 gives 25.6 and the range ends at 26.6.
                        dataRange.Items.Add(new ValueAndVisible((float)(25 + ((float)ii * 0.2)), visible, (ushort)ii));
                        break;
                }
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(NumberToDisplay), ScrollToPosition.Center, false);
        }
        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var selectedValue = e.Item as ValueAndVisible;
            // Compares stored indexes, so tapping the current choice changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1RestartVoltage != selectedValue.FunctionValue)
            {
                foreach(ValueAndVisible iii in dataRange.Items)
                {
                    // Displayed voltages differ, so exactly one entry stays marked.
                    if(selectedValue.FloatValue == iii.FloatValue)
                    {
                        iii.isVisible = true;
                    }
                    else
                    {
                        iii.isVisible = false;
                    }
                }
                // Stores the index 0–8 rather than the voltage.
                HomeScreenDecoder.UsedDevice.DataDump_Bank1RestartVoltage = selectedValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
