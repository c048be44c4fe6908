/*
 * Shows the bank 2 float voltage options for the device held by the passed decoder, marks the
 * option whose index matches the stored value, and scrolls the list to it. Tapping a different
 * option moves the mark to that option, writes its index back to the device and sets SetupChanged
 * to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2FloatVoltageScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank2FloatVoltageScreen (QuickLinkEncoderDecoder UsedDecoder)
        {
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // CurrentKey stays 0 when the stored value is outside 0 to 10, so the list then
            // scrolls to the first entry.
            int CurrentKey = 0;
            Boolean CurrentTrueOrFalse = false;
            // Builds eleven options for indexes 0 to 10. For example, index 5 gives 13.5 for
            // device IDs 536 and 544, and 27.0 for 537 and 545.
            for (short i = 0; i < 11; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2FloatVoltage == i)
                {
                    CurrentTrueOrFalse = true;
                    CurrentKey = i;
                }
                else
                {
                    CurrentTrueOrFalse = false;
                }

                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 544:
                    case 536:
                        dataRange.Items.Add(new ValueAndVisible((float)(13.0 + (i * 0.1)), CurrentTrueOrFalse, (UInt16)(i))); break;
                    case 537:
                    case 545:
                        dataRange.Items.Add(new ValueAndVisible((float)(26.0 + (i * 0.2)), CurrentTrueOrFalse, (UInt16)(i))); break;
                    default: break;
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(CurrentKey), ScrollToPosition.Center, false);


		}


        void ReturnToPage (System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped (System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible values = e.Item as ValueAndVisible;
            // Tapping the option that is already stored does nothing, so SetupChanged is not
            // raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2FloatVoltage != values.FunctionValue)
            {
                foreach (ValueAndVisible value in dataRange.Items)
                {
                    // Options are matched by FloatValue. Within one device's range every value is
                    // distinct, so exactly one option ends up marked.
                    if (values.FloatValue == value.FloatValue)
                    {
                        value.isVisible = true;
                    }
                    else
                    {
                        value.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2FloatVoltage = values.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
