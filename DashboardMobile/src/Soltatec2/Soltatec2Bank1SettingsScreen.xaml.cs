/*
 * Shows the battery bank 1 settings page for the device held by a QuickLinkEncoderDecoder, and
 * routes each setting row to its own editor screen. The constructor binds the page content to the
 * decoder's UsedDevice and sets which optional rows are visible. The Appearing handler redoes that
 * each time the page is shown. Each tap handler passes the same decoder on to the editor it opens,
 * so values changed there are read back here when the page reappears. While the device's
 * greyed-out colour is anything but white, every handler shows an alert instead of opening an
 * editor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1SettingsScreen : ContentPage
    {
        /// <summary>
        /// Decoder shared with every editor screen this page opens; the handlers read UsedDevice
        /// through it rather than keeping their own copy of device state.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public Soltatec2Bank1SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // With the bar hidden there is no system back button, so leaving the page relies on
            // ReturnToPage.
            NavigationPage.SetHasNavigationBar(this, false);

            #region Setup QuickLink

            HomeScreenDecoder = UsedDecoder;

            // XAML bindings inside Bank1PageContent resolve against the device object, so they
            // follow its properties rather than this page.
            Bank1PageContent.BindingContext = UsedDecoder.UsedDevice;

            #endregion

            Appearing += Soltatec2Bank1SettingsScreen_Appearing;                                  //To Update Visibility to Float Features
            Soltatec2Bank1SettingsScreen_Appearing(new Object(), new EventArgs());                //Call Update for Page Startup
        }

        #region In-Page Handlers

        /// <summary>
        /// Ignores sender and args, so the constructor can call it with placeholder arguments. It
        /// reads the device values fresh on each run, so a change made in a pushed editor takes
        /// effect once that editor pops and this page appears again.
        /// </summary>
        private void Soltatec2Bank1SettingsScreen_Appearing(object sender, EventArgs e)
        {
            //Show/Hide Float Features Based on .DataDump_Bank1FloatEnable
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1FloatEnable == 2)
            {
                // Only a float-enable value of exactly 2 hides the float voltage row; any other
                // value, such as 0 or 1, shows it.
                FloatVoltageFrame.IsVisible = false;
                FloatVoltageLabel.IsVisible = false;
            }
            else
            {
                FloatVoltageFrame.IsVisible = true;
                FloatVoltageLabel.IsVisible = true;
            }

            //Show/Hide Temperature Compensation Features Based on .DataDump_Bank1BatteryType
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1BatteryType == 3)
            {
                // Only battery type 3 hides temperature compensation; every other type keeps it
                // visible.
                TemperatureCompensationFrame.IsVisible = false;
                TemperatureCompensationLabel.IsVisible = false;
            }
            else
            {
                TemperatureCompensationFrame.IsVisible = true;
                TemperatureCompensationLabel.IsVisible = true;
            }
        }

        private void ReturnToPage(Object sender, EventArgs e)
        {
            // Removes this page from the navigation stack, returning to the page that pushed it.
            Navigation.PopAsync();
        }

        #endregion

        #region On Tap Handlers

        private void Bank1Type_Tapped(Object sender, EventArgs e)
        {
            // White greyed-out colour serves as the "editable" flag; any other colour means power
            // supply mode is on and no editor is opened.
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                // The editor gets this page's decoder, so it works on the same UsedDevice that
                // this page is bound to.
                Navigation.PushAsync(new Soltatec2Bank1TypeScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1ChargeVoltage_Tapped(Object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1ChargeVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1ChargeCurrent_Tapped(Object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1ChargeCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1ExitCurrent_Tapped(Object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1ExitCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        /// <summary>
        /// Returning from this editor runs the Appearing handler again, which updates the float
        /// voltage row to match the new float-enable value.
        /// </summary>
        private void Bank1FloatEnable_Tapped(Object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1FloatEnableScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1FloatVoltage_Tapped(Object sender, EventArgs e)
        {
            // Same white-colour gate as the other rows; only the editor screen opened differs.
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1FloatVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1BatteryTemperature_Tapped(Object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1BatteryTemperatureScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        private void Bank1RestartVoltage_Tapped(Object sender, EventArgs e)
        {
            // Like every handler here, a blocked tap only shows the alert and leaves the device
            // values untouched.
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank1RestartVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        #endregion
    }
}
