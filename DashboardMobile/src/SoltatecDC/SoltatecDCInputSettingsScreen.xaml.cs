/*
 * Shows the input settings of the decoder's device and opens a separate editor page for each start
 * or stop voltage and delay value. Every editor page receives the same decoder instance this page
 * was built with.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCInputSettingsScreen : ContentPage {

        /// <summary>
        /// Stored so each tapped setting can hand the same decoder to its editor page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public SoltatecDCInputSettingsScreen(QuickLinkEncoderDecoder UsedDecoder) {
            InitializeComponent();
            // With the bar hidden, ReturnToPage is the page's own way back.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Bindings in the page content resolve against the device, not the decoder itself.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        /// <summary>
        /// Return to the previous page
        /// </summary>
        void ReturnToPage(object sender, EventArgs e) {
            Navigation.PopAsync();
        }

        void StartVoltage_Tapped(System.Object sender, System.EventArgs e) {
            // The push task is discarded, so the handler returns before navigation completes.
            _ = Navigation.PushAsync(new SoltatecDCStartVoltageScreen(HomeScreenDecoder));
        }

        void StartDelay_Tapped(System.Object sender, System.EventArgs e) {
            _ = Navigation.PushAsync(new SoltatecDCStartDelayScreen(HomeScreenDecoder));
        }

        void StopVoltageSlow_Tapped(System.Object sender, System.EventArgs e) {
            _ = Navigation.PushAsync(new SoltatecDCStopVoltageSlowScreen(HomeScreenDecoder));
        }

        void StopDelaySlow_Tapped(System.Object sender, System.EventArgs e) {
            _ = Navigation.PushAsync(new SoltatecDCStopDelaySlowScreen(HomeScreenDecoder));
        }

        void StopVoltageFast_Tapped(System.Object sender, System.EventArgs e) {
            _ = Navigation.PushAsync(new SoltatecDCStopVoltageFastScreen(HomeScreenDecoder));
        }

        void StopDelayFast_Tapped(System.Object sender, System.EventArgs e) {
            _ = Navigation.PushAsync(new SoltatecDCStopDelayFastScreen(HomeScreenDecoder));
        }
    }
}
