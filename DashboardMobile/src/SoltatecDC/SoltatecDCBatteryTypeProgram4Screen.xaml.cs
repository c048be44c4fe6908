/*
 * Page that binds its content to the decoder's device and, on taps, pushes the bulk absorption,
 * float voltage and exit current screens, each given the same decoder and the value 3; a return
 * handler pops back.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBatteryTypeProgram4Screen : ContentPage
    {
        /// <summary>
        /// Kept only so the tap handlers can pass this same decoder to the screens they open.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCBatteryTypeProgram4Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // With the bar hidden, ReturnToPage is the page's own way back.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void BulkAbsorption_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBulkAbsorptionScreen(HomeScreenDecoder, 3));
        }

        void FloatVoltage_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCFloatVoltageScreen(HomeScreenDecoder, 3));
        }

        void ExitCurrent_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCExitCurrentScreen(HomeScreenDecoder, 3));
        }
    }
}
