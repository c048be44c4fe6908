/*
 * Displays operating data by binding a grid to the decoder's device, pops this page to go back,
 * and opens the mode-change page with the same decoder.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCOperatingModeScreen : ContentPage
    {
        /// <summary>
        /// Kept so the change screen gets the same decoder instance.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCOperatingModeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // A null UsedDecoder throws here; grid bindings resolve against the device object.
            OperatingGrid.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        private void OperatingMenuButton_Clicked(System.Object sender, EventArgs e)
        {
            Navigation.PushAsync(new SoltatecDCOperatingModeChangeScreen(HomeScreenDecoder));
        }
    }
}
