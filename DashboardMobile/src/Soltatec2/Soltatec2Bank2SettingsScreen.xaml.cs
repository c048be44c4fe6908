/*
 * Shows the settings page for the second battery bank of the device held by a shared decoder, and
 * routes each setting tap to its own editor screen. The constructor binds the page content to that
 * device and runs the row-visibility check once, and the same check runs again each time the page
 * appears. This way, coming back from an editor refreshes which rows are shown. Every tap handler
 * opens its editor with the same decoder, but only while the device's greyed-out colour is white.
 * Otherwise it shows a power-supply-mode alert instead.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2SettingsScreen : ContentPage
    {
        /// <summary>
        /// This decoder instance is handed unchanged to every editor screen pushed from this page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public Soltatec2Bank2SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // The navigation bar is hidden, so ReturnToPage is the page's own way back.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // The binding context is set once here, so the XAML bindings keep reading the device
            // object that UsedDevice returned at construction.
            Bank2PageContent.BindingContext = UsedDecoder.UsedDevice;

            Appearing += Soltatec2Bank2SettingsScreen_Appearing;
            // Appearing has not fired yet during construction, so the handler is called directly
            // to set the visibility before first display; its sender and arguments are unused.
            Soltatec2Bank2SettingsScreen_Appearing(new object(), new EventArgs());
        }
        private void Soltatec2Bank2SettingsScreen_Appearing(Object sender, EventArgs e)
        {
            // Both branches set visibility explicitly, so a row hidden earlier reappears when the
            // value changes. For example, 2 hides the float-voltage frame and label, while 1 shows
            // them.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2FloatEnable == 2)
            {
                FloatVoltageFrame.IsVisible = false;
                FloatVoltageLabel.IsVisible = false;
            }
            else
            {
                FloatVoltageFrame.IsVisible = true;
                FloatVoltageLabel.IsVisible = true;
            }    
            // A battery type of exactly 3 hides the temperature-compensation row; any other value
            // shows it.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2BatteryType == 3)
            {
                TemperatureCompensationFrame.IsVisible = false;
                TemperatureCompensationLabel.IsVisible = false;
            }
            else
            {
                TemperatureCompensationFrame.IsVisible = true;
                TemperatureCompensationLabel.IsVisible = true;
            }
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            // The pop is not awaited; the previous page then receives its own Appearing event.
            Navigation.PopAsync();
        }

        private void Bank2Type_Tapped(object sender, EventArgs e)
        {
            // This is an exact colour comparison: only Color.White lets the editor open, and any
            // other greyed-out colour shows the alert.
            if(HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2TypeScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        /// <summary>
        /// This handler uses the same white-colour gate and alert as Bank2Type_Tapped; only the
        /// pushed screen differs.
        /// </summary>
        private void Bank2ChargeVoltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2ChargeVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        private void Bank2ChargeCurrent_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2ChargeCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        private void Bank2ExitCurrent_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2ExitCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        /// <summary>
        /// Changing the float-enable value in the editor affects the float-voltage row here on the
        /// next Appearing.
        /// </summary>
        private void Bank2FloatEnable_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2FloatEnableScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        private void Bank2FloatVoltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2FloatVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        private void Bank2BatteryTemperature_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2BatteryTemperatureScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
        /// <summary>
        /// This is the last handler with the same gate, opening the restart-voltage editor.
        /// </summary>
        private void Bank2RestartVoltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank2RestartVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
    }
}
