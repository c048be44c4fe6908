/*
 * Displays a status page, with no navigation bar, whose bound content reads from the decoder's
 * device, and leaves by popping itself off the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2StatusScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public Soltatec2StatusScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Bindings inside StatusPageContent resolve against the properties of UsedDevice.
            StatusPageContent.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
