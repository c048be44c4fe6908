/*
 * Lets the user pick the bank 3 charging voltage from twelve steps whose volt values depend on the
 * device ID, and writes the chosen step index back into the shared decoder's device. The
 * constructor builds the list, marks the stored step and scrolls to it. A tap on a different step
 * moves the mark to it, stores its index and raises the device's setup-changed flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.Application;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3ChargeVoltageScreen : ContentPage
    {
        //Self declaration of used Decoder.. Needed for maintaining a valid link between diferent Parameter declarations
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank3ChargeVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int index = 0;
            bool visibility = false;

            // Step x is stored as the item's FunctionValue, and only its volt value differs by
            // device: x = 3 gives 13.9 + 0.3 = 14.2 V for IDs 536/544 and 27.8 + 0.6 = 28.4 V for
            // 537/545.
            for (short x = 0; x < 12; x++)
            {
                if(UsedDecoder.UsedDevice.DataDump_Bank3ChargingVoltage == x)
                {
                    visibility = true;
                    index = x;
                }
                else
                {
                    visibility = false;
                }

                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        {
                            dataRange.Items.Add(new ValueAndVisible((float)(13.9 + (x * 0.1)), visibility, (UInt16)x));
                            break;
                        }
                    case 537:
                    case 545:
                        {
                            dataRange.Items.Add(new ValueAndVisible((float)(27.8 + (x * 0.2)), visibility, (UInt16)x));
                            break;
                        }
                }
            }
            listView.ItemsSource = dataRange.Items;
            // Centers the stored step without animation; index stays 0 when no step matched the
            // stored value.
            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible returnValue = e.Item as ValueAndVisible;

            // Tapping the already stored step changes nothing and leaves SetupChanged alone.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3ChargingVoltage != returnValue.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Matching on FloatValue picks one item, since each step's volt value is
                    // distinct.
                    if (returnValue.FloatValue == item.FloatValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank3ChargingVoltage = returnValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
