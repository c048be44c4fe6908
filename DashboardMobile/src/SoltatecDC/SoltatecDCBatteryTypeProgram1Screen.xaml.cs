/*
 * Shows the connected device's settings for one battery type program and opens editing screens for
 * bulk absorption, float voltage and exit current. The page content binds to the decoder's device.
 * Each tap handler gives its screen the same decoder.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBatteryTypeProgram1Screen : ContentPage
    {
        /// <summary>
        /// Kept so every tap handler passes the same decoder instance to the screen it opens.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCBatteryTypeProgram1Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            //Set data binding context with set charge device.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            // Neither the pop nor the pushes are awaited, so handlers return before the animated
            // transition finishes.
            Navigation.PopAsync(true);
        }

        private void BulkAbsorption_Tapped(object sender, EventArgs e)
        {
            // Each editing screen receives 0 as its second argument.
            Navigation.PushAsync(new SoltatecDCBulkAbsorptionScreen(HomeScreenDecoder, 0), true);
        }

        private void FloatVoltage_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCFloatVoltageScreen(HomeScreenDecoder, 0), true);
        }

        private void ExitCurrent_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCExitCurrentScreen(HomeScreenDecoder, 0), true);
        }
    }
}
