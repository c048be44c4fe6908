/*
 * Shows a device's settings and opens editor pages for bulk absorption, float voltage and exit
 * current, handing each the same decoder it received.
 */
using System;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SoltatecDCBatteryTypeProgram3Screen : ContentPage
	{
		/// <summary>
		/// Kept so the tap handlers can pass the same decoder to the screens they push.
		/// </summary>
		private QuickLinkEncoderDecoder HomeScreenDecoder;
		public SoltatecDCBatteryTypeProgram3Screen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar(this, false);
			HomeScreenDecoder = UsedDecoder;
			// Bindings inside InputPageContent resolve against the decoder's device.
			InputPageContent.BindingContext = UsedDecoder.UsedDevice;
		}
		void ReturnToPage(System.Object sender, System.EventArgs e)
		{                               
			this.Navigation.PopAsync();
		}
		void BulkAbsorption_Tapped(System.Object sender, System.EventArgs e)
		{
			// The three editor screens each receive the value 2 alongside the decoder.
			this.Navigation.PushAsync(new SoltatecDCBulkAbsorptionScreen(HomeScreenDecoder, 2), true);
		}
		void FloatVoltage_Tapped(System.Object sender, System.EventArgs e)
		{
			this.Navigation.PushAsync(new SoltatecDCFloatVoltageScreen (HomeScreenDecoder, 2), true);
		}
		void ExitCurrent_Tapped(System.Object sender, System.EventArgs e)
		{
			this.Navigation.PushAsync(new SoltatecDCExitCurrentScreen (HomeScreenDecoder, 2), true);
		}
	}
}
