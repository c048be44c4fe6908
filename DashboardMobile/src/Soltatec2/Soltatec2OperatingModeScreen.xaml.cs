/*
 * Shows the decoder's device in a grid through data binding, hides the navigation bar, and
 * navigates back or forward to the change screen with the same decoder.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Soltatec2OperatingModeScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;

		public Soltatec2OperatingModeScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;
			// Only the grid binds to the device, so bindings outside it need their own context.
			OperatingGrid.BindingContext = UsedDecoder.UsedDevice;
		}

		private void ReturnToPage(object sender, EventArgs e)
		{
			Navigation.PopAsync();
		}

		private void OperatingMenuButton_Clicked(object sender, EventArgs e)
		{
			// Passing the same decoder lets the change screen act on the same device.
			Navigation.PushAsync(new Soltatec2OperatingModeChangeScreen(HomeScreenDecoder));
		}
	}
}
