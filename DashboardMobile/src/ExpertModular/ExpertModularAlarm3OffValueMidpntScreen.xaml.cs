/*
 * Edits a device's alarm 3 off value, which is stored as an integer in tenths and shown as a
 * decimal. The constructor fills the text box in the current culture's number format. ReturnToPage
 * parses the entry, checks that it lies between 0 and 50, and writes it back scaled by 10. It
 * flags the setup as changed only when the value differs. Invalid input offers a choice between
 * editing the value again and leaving without saving.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularAlarm3OffValueMidpntScreen : ContentPage
	{
		private QuickLinkEncoderDecoder HomeScreenDecoder { get; set; }
		CultureInfo info;

		public ExpertModularAlarm3OffValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();
			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

			// A stored 125 is shown as 12.5.
			float TempValue = (float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue * 0.1);
			Alarm3OffValueBox.Text = TempValue.ToString();

			info = CultureInfo.CurrentCulture;
			switch (info.NumberFormat.NumberDecimalSeparator)
			{
				case ",":
					// Whole numbers such as 12 get a trailing ",0" or ".0" so the box always shows
					// a decimal part.
					if (!Alarm3OffValueBox.Text.Contains(","))
					{
						Alarm3OffValueBox.Text = Alarm3OffValueBox.Text + ",0";
					}
					break;
				case ".":
					if (!Alarm3OffValueBox.Text.Contains("."))
					{
						Alarm3OffValueBox.Text = Alarm3OffValueBox.Text + ".0";
					}
					break;
			}
		}

		async void ReturnToPage(object sender, EventArgs e)
		{
			float FloatValue = 0f;
			// Either separator may be typed. The one the culture does not use is swapped in,
			// because float.Parse reads the text with the current culture.
			switch (info.NumberFormat.NumberDecimalSeparator)
			{
				case ",":
					if (Alarm3OffValueBox.Text.Contains("."))
					{
						Alarm3OffValueBox.Text = Alarm3OffValueBox.Text.Replace(".", ",");
					}
					break;
				case ".":
					if (Alarm3OffValueBox.Text.Contains(","))
					{
						Alarm3OffValueBox.Text = Alarm3OffValueBox.Text.Replace(",", ".");
					}
					break;
			}

			try
			{
				FloatValue = float.Parse(Alarm3OffValueBox.Text);
			}
			catch(Exception exception)
			{
				exception = null;

				// An empty box leaves the page without changing the stored value.
				if(Alarm3OffValueBox.Text == "")
				{
					await Navigation.PopAsync();
					return;
				}
				else
				{
					if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
					{
						// Selects the whole entry so the user can retype it directly.
						Alarm3OffValueBox.Focus();
						Alarm3OffValueBox.CursorPosition = 0;
						Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text == null ? 0 : Alarm3OffValueBox.Text.Length;
						return;
					}
					else
					{
						await Navigation.PopAsync();
						return;
					}
				}			
			}

			UInt16 TransferValue = 0;

			if(FloatValue < 0)
			{
				if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
				{
					Alarm3OffValueBox.Focus();
					Alarm3OffValueBox.CursorPosition = 0;
					Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text == null ? 0 : Alarm3OffValueBox.Text.Length;
					return;
				}
				else
				{
					await Navigation.PopAsync();
					return;
				}	
			}
			else if(FloatValue > 50)
			{
				if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
				{
					Alarm3OffValueBox.Focus();
					Alarm3OffValueBox.CursorPosition = 0;
					Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text == null ? 0 : Alarm3OffValueBox.Text.Length;
					return;
				}
				else
				{
					await Navigation.PopAsync();
					return;
				}
			}
			else
			{
				// Rounds to the nearest tenth, so 12.34 becomes 123. The 0–50 range keeps the
				// result within 0–500, which fits UInt16.
				TransferValue = (UInt16)Math.Round((FloatValue * 10));
			}

			// Skipping equal values avoids marking an unchanged setup as modified.
			if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != TransferValue)
			{
				HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = TransferValue;
				HomeScreenDecoder.UsedDevice.SetupChanged = 1;
			}

			await Navigation.PopAsync();
		}
	}
}
