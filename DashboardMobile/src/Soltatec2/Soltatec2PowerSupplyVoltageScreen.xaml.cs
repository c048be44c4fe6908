/*
 * Shows a list of five power supply voltage options for the connected device, marks the option
 * matching the device's stored setting, and stores a tapped option back on the shared decoder's
 * device. The listed voltages depend on the device ID, while the stored setting is the option's
 * index from 0 to 4.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2PowerSupplyVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2PowerSupplyVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Index of the item matching the stored setting, used later to scroll to it; stays 0
            // when none matches.
            int counter = 0;
            Boolean Visible = false;
            for (short i = 0; i < 5; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_PowerSupplyVoltage == i)
                {
                    Visible = true;
                    counter = i;
                }
                else
                {
                    Visible = false;
                }
                switch(UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 0x218:
                    case 0x220:
                        // Steps of 1 from 10.5, so index 2 gives 12.5.
                        dataRange.Items.Add(new ValueAndVisible((float)(10.5 + i * 1), Visible, (ushort)i));
                        break;
                    case 0x219:
                    case 0x221:
                        // Steps of 2 from 21, so index 2 gives 25.
                        dataRange.Items.Add(new ValueAndVisible((float)(21 + i * 2), Visible, (ushort)i));
                        break;
                    default:
                        break;
                }
                
            }
            listView.ItemsSource = dataRange.Items;
            // Centers the current selection without animation.
            listView.ScrollTo(dataRange.Items.ElementAt(counter), ScrollToPosition.Center, false);
        }
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var ValueAndVisible = e.Item as ValueAndVisible;
            // Tapping the already stored option changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyVoltage != ValueAndVisible.FunctionValue)
            {
                foreach (ValueAndVisible temp in dataRange.Items)
                {
                    // Matching on the displayed voltage leaves only the tapped item marked
                    // visible.
                    if (ValueAndVisible.FloatValue == temp.FloatValue)
                    {
                        temp.isVisible = true;
                    }
                    else
                    {
                        temp.isVisible = false;
                    }

                }
                HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyVoltage = ValueAndVisible.FunctionValue;                
                // Set only after a new index is stored, so reselecting the current option leaves
                // the flag untouched.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }            
        }        
    }
}
