/*
 * Shows the device's bank 1 battery capacity for editing and, on return, stores the typed value as
 * a 16-bit code on the shared device model. The constructor fills the box from the device's
 * capacity string. ReturnToPage normalises the decimal separator, parses and range-checks the
 * value, encodes it, and flags SetupChanged only when the code differs.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularBank1CapacityScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;
		CultureInfo info;
		public ExpertModularBank1CapacityScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);
			HomeScreenDecoder = UsedDecoder;
			info = CultureInfo.CurrentCulture;
			// Drops the last two characters of the stored string, so that string needs at least
			// two characters.
			BatteryCapacityBox.Text = UsedDecoder.UsedDevice.DataDump_String_BB1Capacity.Substring(0, UsedDecoder.UsedDevice.DataDump_String_BB1Capacity.Length - 2);
		}

		async void ReturnToPage(object sender, EventArgs e)
		{
			Single TempFloatCap = 0;
			// Either separator is accepted, e.g. "12.5" becomes "12,5" under a comma culture
			// before parsing.
			switch (info.NumberFormat.NumberDecimalSeparator)
			{
				case ",":
					if (BatteryCapacityBox.Text.Contains("."))
					{
						BatteryCapacityBox.Text = BatteryCapacityBox.Text.Replace(".", ",");
					}
				break;
				case ".":
					if (BatteryCapacityBox.Text.Contains(","))
					{
						BatteryCapacityBox.Text = BatteryCapacityBox.Text.Replace(",", ".");
					}
				break;
			}

			try
			{
				TempFloatCap = Single.Parse(BatteryCapacityBox.Text);
			}
			catch (Exception)
			{
				// Clearing the box leaves the page without saving anything.
				if (BatteryCapacityBox.Text == "")
                {
					await Navigation.PopAsync();
					return;
				}
				// Cancel leaves the stored value unchanged; "Change value" selects the whole text
				// for re-entry.
				if (! await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					BatteryCapacityBox.Focus();
					BatteryCapacityBox.CursorPosition = 0;
					BatteryCapacityBox.SelectionLength = BatteryCapacityBox.Text != null ? BatteryCapacityBox.Text.Length : 0;
					return;
				}
			}

			// Rounding happens before the range checks, so 9.6 counts as 10 and is accepted.
			TempFloatCap = (Single)Math.Round(TempFloatCap);
			UInt16 TCap = 0;

			if (TempFloatCap < 10)
			{
				if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{	
					BatteryCapacityBox.Focus();
					BatteryCapacityBox.CursorPosition = 0;
					BatteryCapacityBox.SelectionLength = BatteryCapacityBox.Text != null ? BatteryCapacityBox.Text.Length : 0;					
					return;
				}
			}
			else if (TempFloatCap < 1000)
			{
				// Codes are piecewise: 10–999 map to 0–989 in steps of 1, 1000–1999 to 990–1189 in
				// steps of 5, and 2000–10000 to 1190–1990 in steps of 10; for example, 1500 gives
				// 500/5+990 = 1090.
				TCap = (UInt16)(TempFloatCap - 10);
			}
			else if (TempFloatCap < 2000)
			{
				TCap = (UInt16)((TempFloatCap - 1000)/5 + 990);
			}
			else if (TempFloatCap <= 10000)
			{
				TCap = (UInt16)((TempFloatCap - 2000) / 10 + (990+200));
			}
				else
			{
				if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					BatteryCapacityBox.Focus();
					BatteryCapacityBox.CursorPosition = 0;
					BatteryCapacityBox.SelectionLength = BatteryCapacityBox.Text != null ? BatteryCapacityBox.Text.Length : 0;
					return;
				}
			}

			// An unchanged code leaves SetupChanged untouched.
			if (HomeScreenDecoder.UsedDevice.DataDump_Bank1Capacity != TCap)
			{
				HomeScreenDecoder.UsedDevice.DataDump_Bank1Capacity = TCap;
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
			}
			await Navigation.PopAsync();
		}
	}
}
