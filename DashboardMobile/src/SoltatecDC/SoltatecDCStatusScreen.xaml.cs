/*
 * Status page that binds its content to the decoder's current device and hides the navigation bar;
 * returning pops it off the stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStatusScreen : ContentPage {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCStatusScreen(QuickLinkEncoderDecoder UsedDecoder) {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // This binds to the device read here, so later replacing UsedDevice on the decoder
            // won't update this page.
            StatusPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e) {
            Navigation.PopAsync();
        }
    }
}
