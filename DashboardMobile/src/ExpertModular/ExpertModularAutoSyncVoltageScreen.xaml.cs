/*
 * Lets the user view and edit the device's auto-sync voltage, which is stored as a raw count where
 * volts = raw × 0.1 + 7. The constructor turns the stored count into volts and shows it with the
 * current culture's decimal separator. ReturnToPage parses the edited text, uses an alert to
 * reject values outside 7–70, and converts the volts back to a count. If the count changed, it
 * writes it to the shared device object and flags the setup as changed before closing the page.
 */
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Timers;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAutoSyncVoltageScreen : ContentPage
	{
		private QuickLinkEncoderDecoder HomeScreenDecoder;
		
		private System.Globalization.CultureInfo info;

		public ExpertModularAutoSyncVoltageScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

            float TempMenuItem = 0;
			// Raw 53 gives 53 × 0.1 + 7 = 12.3 volts.
			TempMenuItem = (float)((UsedDecoder.UsedDevice.DataDump_AutoSyncVoltage*0.1 + 7));
			AutoSyncVoltageValueBox.Text = TempMenuItem.ToString();

			// Captured once here and reused by ReturnToPage, so both directions use the same
			// separator.
			info = System.Globalization.CultureInfo.CurrentCulture;

			string DecSeparation = info.NumberFormat.NumberDecimalSeparator;
			// Whole numbers print with no decimal part, so "12" becomes "12,0" or "12.0" to match
			// the culture.
			switch(DecSeparation)
			{
				case ",":
				if(!AutoSyncVoltageValueBox.Text.Contains(","))
				{
					AutoSyncVoltageValueBox.Text = AutoSyncVoltageValueBox.Text + ",0";
				}
				break;
				
				
				case ".":
				if (!AutoSyncVoltageValueBox.Text.Contains("."))
				{
					AutoSyncVoltageValueBox.Text = AutoSyncVoltageValueBox.Text + ".0";
				}
				break;

			}

		}

		private async void ReturnToPage(object sender, EventArgs e)
		{
			
			float TempMenuItem = 0;
			string DecSeparation = info.NumberFormat.NumberDecimalSeparator;

			// Swaps in the culture's separator so that float.Parse, which reads with the current
			// culture, accepts either form.
			switch(DecSeparation)
			{
				case ",":
				if(AutoSyncVoltageValueBox.Text.Contains("."))
				{
					AutoSyncVoltageValueBox.Text = AutoSyncVoltageValueBox.Text.Replace(".", ",");
				}
				break;
				
				
				case ".":
				if (AutoSyncVoltageValueBox.Text.Contains(","))
				{
					AutoSyncVoltageValueBox.Text = AutoSyncVoltageValueBox.Text.Replace(",", ".");
				}
				break;

			}

			try
			{
				TempMenuItem = float.Parse(AutoSyncVoltageValueBox.Text);

			}
			catch (Exception ex)
			{
				
                // An empty box leaves the stored value untouched and just closes the page.
                if (AutoSyncVoltageValueBox.Text == "")
				{
					await Navigation.PopAsync();
					return;
				}
				
				var result = await DisplayAlert("Out of Range" ,null, "Change value", "Cancel");
				if (result == true)
				{
					// Choosing "Change value" selects the whole text so the user can retype it.
					AutoSyncVoltageValueBox.Focus();
					AutoSyncVoltageValueBox.CursorPosition = 0;
					AutoSyncVoltageValueBox.SelectionLength = AutoSyncVoltageValueBox.Text == null ? 0 : AutoSyncVoltageValueBox.Text.Length;
				}
				else
				{
					await Navigation.PopAsync();
				}
				return;
			}

			UInt16 SetValue = 0;
			if (TempMenuItem < 7)
			{
				var result = await DisplayAlert("Out of Range" ,null, "Change value", "Cancel");
				if (result == true)
				{
					AutoSyncVoltageValueBox.Focus();
					AutoSyncVoltageValueBox.CursorPosition = 0;
					AutoSyncVoltageValueBox.SelectionLength = AutoSyncVoltageValueBox.Text == null ? 0 : AutoSyncVoltageValueBox.Text.Length;
				}
				else
				{
					await Navigation.PopAsync();
				}
				return;
			}
			else if (TempMenuItem > 70)
			{
				var result = await DisplayAlert("Out of Range" ,null, "Change value", "Cancel");
				if (result == true)
				{
					AutoSyncVoltageValueBox.Focus();
					AutoSyncVoltageValueBox.CursorPosition = 0;
					AutoSyncVoltageValueBox.SelectionLength = AutoSyncVoltageValueBox.Text == null ? 0 : AutoSyncVoltageValueBox.Text.Length;
				}
				else
				{
					await Navigation.PopAsync();
				}
				return;
			}
			else
			{
				// This is the inverse of the constructor's mapping: 12.3 gives round(5.3 × 10) =
				// 53, and 70 gives 630.
				SetValue = (UInt16)Math.Round(((TempMenuItem - 7)*10));

			}

			// Only a real change sets SetupChanged, so re-entering the same value does not mark
			// the setup as changed.
			if(HomeScreenDecoder.UsedDevice.DataDump_AutoSyncVoltage != SetValue)
            {
				HomeScreenDecoder.UsedDevice.DataDump_AutoSyncVoltage = SetValue;
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
			}

			await Navigation.PopAsync();

		} 
	}

}
