/*
 * Shows an about page whose content is bound to the device held by the decoder passed in, and lets
 * the user go back, open the policy or terms-of-use pages on the same navigation stack, or open
 * the external website.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AboutScreen : ContentPage
	{
		public AboutScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();

			// With the bar hidden, the page shows no navigation-bar back button.
			NavigationPage.SetHasNavigationBar(this, false);

			// Only AboutPageContent gets this binding context, so its bindings resolve against the
			// decoder's UsedDevice rather than against the decoder itself.
			AboutPageContent.BindingContext = UsedDecoder.UsedDevice;
		}

		//Event handlers
		private void ReturnToPage(object sender, EventArgs e)
		{
            //provide the previous page
            Navigation.PopAsync();
		}

		private void PolicyButton_Clicked(object sender, EventArgs e)
        {
			Navigation.PushAsync(new PolicyScreen());
		}

		private void TermsofUseButton_Clicked(object sender, EventArgs e)
        {
			Navigation.PushAsync(new TermsOfUseScreen());
		}

		async private void WebsiteButton_Clicked(object sender, EventArgs e)
        {
			// Hands the address to the platform launcher, which opens it outside the app.
			await Xamarin.Essentials.Launcher.OpenAsync("https://www.northwind-instruments.example/");
		}

	}
}
