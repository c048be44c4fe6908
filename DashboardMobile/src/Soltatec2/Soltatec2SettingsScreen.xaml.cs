/*
 * Code-behind for a settings menu page. The constructor hides the navigation bar and binds the
 * page content to the decoder's device. Each button handler pushes a new sub-page built from the
 * stored decoder, and ReturnToPage pops back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2SettingsScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor so that each click handler can pass it to the page it opens.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Settings menu for a Soltatec2 device; every entry opens a page built with this same
        /// decoder, so all sub-pages share one device link and one UsedDevice instance.
        /// </summary>
        public Soltatec2SettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // With the bar hidden, the way back is ReturnToPage popping the navigation stack.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Bindings inside the page content resolve against the device object, not this page.
            SettingsPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            // The task is not awaited, so the handler returns before the pop completes.
            Navigation.PopAsync();
        }
        private void OperatingModeButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2OperatingModeScreen(HomeScreenDecoder));
        }
        private void StatusButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2StatusScreen(HomeScreenDecoder));
        }
        private void SetupButton_Clicked(Object sender, EventArgs e)
        {
            // Sets ShowDataDump to 0 on the shared device before the setup page is constructed.
            HomeScreenDecoder.UsedDevice.ShowDataDump = 0;
            Navigation.PushAsync(new Soltatec2SetupScreen(HomeScreenDecoder));
        }
        private void DeviceNameButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new DeviceNameScreen(HomeScreenDecoder));
        }
        private void ResetButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new Soltatec2ResetScreen(HomeScreenDecoder));
        }
        private void AboutButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new AboutScreen(HomeScreenDecoder));
        }
    }
}
