/*
 * A settings page that binds its inputs to the device held by a shared QuickLinkEncoderDecoder and
 * passes that same decoder on to the bank output ID screen.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCQuickLinkSettingsScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCQuickLinkSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // XAML bindings inside InputPageContent resolve against the decoder's device.
            InputPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void BankName_Tapped(object sender, EventArgs e)
        {
            // Hands over the same decoder so both screens work on one device.
            Navigation.PushAsync(new SoltatecDCBankOutputIDScreen(HomeScreenDecoder));
        }
    }
}
