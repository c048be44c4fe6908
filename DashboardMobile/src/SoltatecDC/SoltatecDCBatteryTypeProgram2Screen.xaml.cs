/*
 * Shows a settings page whose content binds to the decoder's device, and opens the
 * bulk-absorption, float-voltage or exit-current screen on tap. The decoder from the constructor
 * is kept so each pushed screen gets the same instance, together with the value 1.
 */
namespace Dashboard_Mobile.SoltatecDC
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBatteryTypeProgram2Screen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder = null;
        public SoltatecDCBatteryTypeProgram2Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // The navigation bar is hidden, so ReturnToPage is this page's own way back.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // XAML bindings on InputPageContent read from the device object, not from the page.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            // Not awaited, so the handler returns before the pop animation finishes.
            Navigation.PopAsync();
        }
        private void BulkAbsorption_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBulkAbsorptionScreen(HomeScreenDecoder, 1));
        }
        private void FloatVoltage_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCFloatVoltageScreen(HomeScreenDecoder, 1));
        }
        private void ExitCurrent_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCExitCurrentScreen(HomeScreenDecoder, 1));
        }
    }
}
