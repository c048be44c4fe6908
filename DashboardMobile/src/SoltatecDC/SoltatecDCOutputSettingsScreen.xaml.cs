/*
 * Code-behind for a settings page that hides the navigation bar, binds its content to the
 * decoder's device, and opens one of three sub-screens on a tap, passing each the same decoder
 * instance.
 */
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCOutputSettingsScreen : ContentPage
    {
        /// <summary>
        /// Kept so that every tap handler can hand this decoder to the next screen.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCOutputSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Bindings inside InputPageContent resolve against UsedDevice; a null UsedDecoder
            // throws here.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            // PopAsync is not awaited.
            Navigation.PopAsync();
        }

        private void BatteryTypeSelect_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBatteryTypeSelectScreen(HomeScreenDecoder));
        }

        private void BatteryTemperature_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCBatteryTemperatureScreen(HomeScreenDecoder));
        }

        private void MaxChargeCurrent_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCMaxChargeCurrentScreen(HomeScreenDecoder));
        }
    }
}
