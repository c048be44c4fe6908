/*
 * Shows a settings page bound to the decoder's current device and opens one sub-screen per tapped
 * entry. Each sub-screen gets the same decoder, so all of them work on one shared device object.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SoltatecDCSystemGlobalSettingsScreen : ContentPage
	{
        /// <summary>
        /// Kept from the constructor so every tap handler can pass this decoder on.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCSystemGlobalSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent ();

            // With the bar hidden, ReturnToPage gives the way back.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // The device object is read once, here, so a later replacement of UsedDevice is not
            // picked up.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        void ReturnToPage(object sender, System.EventArgs e)
        {
            // The returned task is not awaited, so the handler ends before the pop finishes.
            Navigation.PopAsync();
        }

        void BMSInputFunction_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBMSInputFunctionScreen(HomeScreenDecoder));
        }

        void BMSInputOnDelay_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBMSInputOnDelayScreen(HomeScreenDecoder));
        }

        void BMSInputOffDelay_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBMSInputOffDelayScreen(HomeScreenDecoder));
        }

        void StatusOutput_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCStatusOutputScreen(HomeScreenDecoder));
        }
    }
}
