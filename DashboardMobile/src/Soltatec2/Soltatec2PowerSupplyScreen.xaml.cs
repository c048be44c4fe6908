/*
 * Shows a device's power supply settings and opens screens for mode, voltage and current, passing
 * each the same decoder. The device's Color_GreyedOut works both as a display colour and as the
 * gate for the voltage and current screens. The Appearing handler sets that colour from the
 * device's enable flag. The constructor also calls the handler once, so the colour is set before
 * the page is first shown.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2PowerSupplyScreen : ContentPage
    {
        // For processing functions
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        // Screen Construction
        public Soltatec2PowerSupplyScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // The page content binds to the device held by the decoder, the same object the
            // sub-screens receive.
            PowerSupplyPageContent.BindingContext = UsedDecoder.UsedDevice;
            HomeScreenDecoder.UsedDevice.Color_GreyedOut = Color.FromHex("ADADAD");
            // Appearing fires again when the page returns to view, such as after a sub-screen is
            // popped, so the colour follows the current flag.
            Appearing += Soltatec2PowerSupplyScreen_Appearing;
            Soltatec2PowerSupplyScreen_Appearing(new object(), new EventArgs());
        }

        private void Soltatec2PowerSupplyScreen_Appearing(object sender, EventArgs e)
        {
            // Only the value 1 counts as enabled; 0 or any other value greys out.
            if (HomeScreenDecoder.UsedDevice.DataDump_PowerSupplyEnable == 1) { HomeScreenDecoder.UsedDevice.Color_GreyedOut = Color.White; }
            else { HomeScreenDecoder.UsedDevice.Color_GreyedOut = Color.FromHex("ADADAD");  }
        }

        //Page Navigation
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void PowerSupplyMode_Tapped(object sender, EventArgs e)
        {
            // Opens whatever the enable state, unlike voltage and current.
            Navigation.PushAsync(new Soltatec2PowerSupplyModeScreen(HomeScreenDecoder));

        }

        void PowerSupplyVoltage_Tapped(object sender, EventArgs e)
        {
            // Tests the colour, so it uses the flag as last read by the Appearing handler.
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2PowerSupplyVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Disabled", "Enable Power Supply mode to enable this feature.", "OK");
            }
        }

        void PowerSupplyCurrent_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2PowerSupplyCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Disabled", "Enable Power Supply mode to enable this feature.", "OK");
            }
        }
    }
}
