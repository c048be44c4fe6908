/*
 * Shows a screen for choosing one of four battery charge programs, with the device's current
 * program marked. The constructor binds the page content to the decoder's device and reveals the
 * label for its current program. Each program tap opens that program's screen with the same
 * decoder, and the back handler returns to the previous page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Dashboard_Mobile.SoltatecDC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SoltatecDCBatteryTypeSelectScreen : ContentPage
	{
		public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

		/// <summary>
		/// Kept from the constructor so every program screen opened from here receives the same
		/// decoder and device.
		/// </summary>
		QuickLinkEncoderDecoder HomeScreenDecoder;
		public SoltatecDCBatteryTypeSelectScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

			InputPageContent.BindingContext = UsedDecoder.UsedDevice;

			// Zero-based program number: 0 reveals Program1Label and 3 reveals Program4Label,
			// while any other value leaves every label hidden.
			switch(UsedDecoder.UsedDevice.DataDump_ChargeProgram)
            {
				case 0:
                    {
						Program1Label.IsVisible = true;
						break;
                    }
				case 1:
                    {
						Program2Label.IsVisible = true;
						break;
                    }
				case 2:
                    {
						Program3Label.IsVisible = true;
						break;
                    }
				case 3:
                    {
						Program4Label.IsVisible = true;
						break;
                    }
            }
		}
		/// <summary>
		/// Pops this page off the navigation stack, returning to whichever page pushed it.
		/// </summary>
		void ReturnToPage(object sender, EventArgs e)
		{
			Navigation.PopAsync();
		}


		void BatteryTypeProgram1_Tapped(object sender, EventArgs e)
        {
			Navigation.PushAsync(new SoltatecDCBatteryTypeProgram1Screen(HomeScreenDecoder));
		}
		void BatteryTypeProgram2_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new SoltatecDCBatteryTypeProgram2Screen(HomeScreenDecoder));
		}
		void BatteryTypeProgram3_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new SoltatecDCBatteryTypeProgram3Screen(HomeScreenDecoder));
		}
		void BatteryTypeProgram4_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new SoltatecDCBatteryTypeProgram4Screen(HomeScreenDecoder));
		}
	}
}
