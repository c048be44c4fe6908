using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCSettingsScreen : ContentPage
    {

        /// <summary>
        /// Shared decoder handed to every sub-screen, so they all read and write the same
        /// UsedDevice.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            // Must run before SettingsPageContent is used, because that field is only set once the
            // XAML has loaded.
            InitializeComponent();
            // The page draws its own header and back button, so the platform navigation bar is
            // hidden to avoid two headers.
            NavigationPage.SetHasNavigationBar(this, false);

            //Get decoder
            HomeScreenDecoder = UsedDecoder;

            //Bind decoder to the GUI
            this.SettingsPageContent.BindingContext = UsedDecoder.UsedDevice;

        }

        //Returns to the previous page
        private void ReturnToPage(Object sender, EventArgs e)
        {
            //Return to Selection Page
            Navigation.PopAsync();
        }

        //Opens the Operating Mode
        private void OperatingModeButton_Clicked(Object sender, EventArgs e)
        {
            // Each tap pushes a new page built around the same decoder, not a copy.
            Navigation.PushAsync(new SoltatecDCOperatingModeScreen(HomeScreenDecoder));
        }

        //Opens the Status
        private void StatusButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCStatusScreen(HomeScreenDecoder));
        }

        //Opens the Setup
        private void SetupButton_Clicked(Object sender, EventArgs e)
        {
			// Reset before opening Setup so the setup screen starts with ShowDataDump at 0 each
			// time, whatever an earlier visit left it as.
			HomeScreenDecoder.UsedDevice.ShowDataDump = 0;
            Navigation.PushAsync(new SoltatecDCSetupScreen(HomeScreenDecoder));
        }

        //Opens the Device Name Page
        private void DeviceNameButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new DeviceNameScreen(HomeScreenDecoder));
        }

        //Opens the Reset to Defaults Page
        private void ResetButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCResetScreen(HomeScreenDecoder));
        }

        //Opens the About This App
        private void AboutButton_Clicked(Object sender, EventArgs e)
        {
            Navigation.PushAsync(new AboutScreen(HomeScreenDecoder));
        }

    }
}
