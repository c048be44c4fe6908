/*
 * Shows the battery bank 3 settings page and routes taps to the per-setting edit screens. The
 * constructor binds the page to the decoder's device. It then hooks the Appearing event and calls
 * that handler once right away, so rows that depend on the float-enable and battery-type values
 * are hidden or shown both on first display and on each return. All eight tap handlers check the
 * same Color_GreyedOut value. If it equals Color.White they push an edit screen built with the
 * same decoder; otherwise they show an alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3SettingsScreen : ContentPage
    {
        /// <summary>
        /// The decoder is kept so every pushed edit screen is built with this same instance, and
        /// all of them read and change the one UsedDevice object.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// UsedDecoder and its UsedDevice must be non-null, or the binding-context line throws a
        /// NullReferenceException.
        /// </summary>
        public Soltatec2Bank3SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // The navigation bar is hidden, so ReturnToPage is how this page pops back.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Only Bank3PageContent gets the device as its binding context, so XAML bindings
            // inside it resolve against device properties.
            Bank3PageContent.BindingContext = UsedDecoder.UsedDevice;

            // Visibility is recomputed whenever the page reappears, such as after an edit screen
            // pops with a changed float-enable or battery-type value.
            this.Appearing += Soltatec2Bank3SettingsScreen_Appearing;

            // This direct call sets visibility before the first display; the handler ignores its
            // sender and arguments, so placeholder objects are passed.
            Soltatec2Bank3SettingsScreen_Appearing(new object(), new EventArgs());
        }

        void Soltatec2Bank3SettingsScreen_Appearing(object sender, EventArgs e)
        {
            // The float voltage frame and label are hidden only when the value is exactly 2; for
            // example, 1 or 0 shows them.
            if(HomeScreenDecoder.UsedDevice.DataDump_Bank3FloatEnable == 2)
            {
                FloatVoltageFrame.IsVisible = false;
                FloatVoltageLabel.IsVisible = false;
            }
            else
            {
                FloatVoltageFrame.IsVisible = true;
                FloatVoltageLabel.IsVisible = true;
            }

            // The temperature compensation frame and label are hidden only when the battery type
            // is exactly 3; any other value shows them.
            if(HomeScreenDecoder.UsedDevice.DataDump_Bank3BatteryType == 3)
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

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void Bank3Type_Tapped(System.Object sender, System.EventArgs e)
        {
            // Editing is allowed only while Color_GreyedOut equals Color.White; any other colour
            // shows the power-supply-mode alert instead.
            if(HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3TypeScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        void Bank3ChargeVoltage_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3ChargeVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        void Bank3ChargeCurrent_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3ChargeCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        void Bank3ExitCurrent_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3ExitCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        void Bank3FloatEnable_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3FloatEnableScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        /// <summary>
        /// The float voltage editor is still gated here, even though that row may already be hidden
        /// by the float-enable check on appearing.
        /// </summary>
        void Bank3FloatVoltage_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3FloatVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        void Bank3BatteryTemperature_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3BatteryTemperatureScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }

        /// <summary>
        /// This follows the same gate as the other handlers, and the pushed screen shares the same
        /// decoder.
        /// </summary>
        void Bank3RestartVoltage_Tapped(System.Object sender, System.EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Color_GreyedOut == Color.White)
            {
                Navigation.PushAsync(new Soltatec2Bank3RestartVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                DisplayAlert("Power Supply Mode Enabled", "Disable Power Supply mode to enable this feature.", "OK");
            }
        }
    }
}
