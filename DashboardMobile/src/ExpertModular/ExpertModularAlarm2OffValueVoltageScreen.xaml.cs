/*
 * Lets the user edit the device's Alarm 2 off voltage, shown in volts with one decimal place, and
 * writes it back as a raw setting. The constructor turns the stored raw value into volts for the
 * entry box. ReturnToPage parses the typed text in the current culture and checks that it lies
 * between 7 and 70. It then converts the value back to raw and sets SetupChanged only when the
 * value differs. Invalid or out-of-range input offers "Change value", which keeps the page open,
 * or "Cancel", which leaves without saving.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAlarm2OffValueVoltageScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder;

		private System.Globalization.CultureInfo info;

		public ExpertModularAlarm2OffValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;


			// Load saved values
			float usedValue = 0;
			// The raw value is tenths of a volt above 7, so a raw 50 displays as 12.
			usedValue = (float)(UsedDecoder.UsedDevice.DataDump_Alarm2OffValue * 0.1 + 7);
			Alarm2OffValueBox.Text = usedValue.ToString();


			info = System.Globalization.CultureInfo.CurrentCulture;
			// Appends a zero decimal in the culture's separator when ToString produced a whole
			// number, so 12 shows as "12,0" or "12.0".
			switch (info.NumberFormat.NumberDecimalSeparator)
			{
				case ",":
					if (!Alarm2OffValueBox.Text.Contains(","))
						Alarm2OffValueBox.Text = Alarm2OffValueBox.Text + ",0";
					break;

				case ".":
					if (!Alarm2OffValueBox.Text.Contains("."))
						Alarm2OffValueBox.Text = Alarm2OffValueBox.Text + ".0";
					break;
			}
		}


		async void ReturnToPage(object sender, EventArgs e)
		{
			// Save the new value
			float UsedValue = 0;
			// float.Parse uses the current culture, so the other separator is swapped in first and
			// either one is accepted.
			switch (info.NumberFormat.NumberDecimalSeparator)
			{
				case ",":
					if (Alarm2OffValueBox.Text.Contains("."))
						Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(".", ",");
					break;

				case ".":
					if (Alarm2OffValueBox.Text.Contains(","))
						Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(",", ".");
					break;
			}

			try
			{
				UsedValue = float.Parse(Alarm2OffValueBox.Text);
			}
			catch (Exception exce)
			{
				// Unexpected text format
				if (Alarm2OffValueBox.Text == "")
				{
					// An empty box leaves the page without an alert and without saving.
					await Navigation.PopAsync();
					return;
				}

				// Give option to stay on the page to change value
				if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					Alarm2OffValueBox.Focus();
					Alarm2OffValueBox.CursorPosition = 0;
					// Selects the whole text so the user can retype it at once.
					Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text?.Length ?? 0;
					return;
				}
			}

			UInt16 UsedUInt16Value = 0;

			// Check range
			if (UsedValue < 7)
			{
				// Give option to stay on the page to change value
				if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					Alarm2OffValueBox.Focus();
					Alarm2OffValueBox.CursorPosition = 0;
					Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text?.Length ?? 0;
					return;
				}
			}
			else if (UsedValue > 70)
			{
				// Give option to stay on the page to change value
				if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					Alarm2OffValueBox.Focus();
					Alarm2OffValueBox.CursorPosition = 0;
					Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text?.Length ?? 0;
					return;
				}
			}
			else
			{		
				// Reverses the display formula: 12.5 V gives (12.5 - 7) * 10 = 55, and the allowed
				// 7 to 70 V range maps to 0 to 630.
				UsedUInt16Value = (UInt16)Math.Round((UsedValue - 7)*10);
			}

			// Only save value if a change has been made
			if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue != UsedUInt16Value)
			{
				// Assign new value
				HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = UsedUInt16Value;

				// Flag that the setup has changed
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;

			}

			// Reached after a save or when the value is unchanged.
			await Navigation.PopAsync();
		}
	}
}
