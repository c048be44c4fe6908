/*
 * This page shows and edits the device's alarm 1 off value, which the decoder holds as a whole
 * number that the page displays multiplied by 0.1. The constructor formats the stored value for
 * the current culture. ReturnToPage normalizes the decimal separator, parses the text and rejects
 * values outside 0 to 50. It then writes the value back scaled by ten, flags the setup as changed
 * only if it differs, and pops the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Globalization;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// Shared with ReturnToPage, which reads and writes the same UsedDevice value.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and read again by ReturnToPage to pick the separator.
        /// </summary>
        CultureInfo info;
        public ExpertModularAlarm1OffValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            this.HomeScreenDecoder = UsedDecoder;
            // For example, a stored 125 displays as "12.5", while 120 displays as "12" and gets
            // padded below.
            Alarm1OffValueBox.Text = ((float)((HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue) * .1)).ToString();
            info = CultureInfo.CurrentCulture;
            string value = info.NumberFormat.NumberDecimalSeparator;
            // Adds one decimal place to whole numbers. Cultures using any other separator are left
            // unpadded.
            if (value == ",")
            {
                if (!(Alarm1OffValueBox.Text.Contains(",")))
                    Alarm1OffValueBox.Text = Alarm1OffValueBox.Text + ",0";
            }
            else if (value == ".")
            {
                if (!(Alarm1OffValueBox.Text.Contains(".")))
                    Alarm1OffValueBox.Text = Alarm1OffValueBox.Text + ".0";
            }
        }

        async void ReturnToPage(object sender, EventArgs e)
        {
            float inValue = (float)0;

            // Swaps in the culture's own separator so that, for example, "12.5" typed under a
            // comma culture becomes "12,5" before the culture-dependent float.Parse.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm1OffValueBox.Text.Contains("."))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm1OffValueBox.Text.Contains(","))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(",", ".");
                    }
                    break;
            }
            try
            {
                inValue = float.Parse(Alarm1OffValueBox.Text);
            }
            catch(Exception exception)
            {
                    _ = exception;
					// Empty text leaves the page with the stored value unchanged.
					if(Alarm1OffValueBox.Text == "")
					{
						await Navigation.PopAsync();
						return;
					}
                // Unparsable text gets the same prompt as an out-of-range value. "Change value"
                // selects the whole text, and Cancel leaves without saving.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }
            
            ushort outValue = 0;
            if (inValue < 0)
            {
                if (await DisplayAlert("Out of Range",null,"Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }
            // Accepted values are 0 to 50 inclusive.
            if(inValue > 50)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }
            // For example, 12.34 becomes 123.4, which rounds to 123. The maximum of 50 becomes
            // 500, which fits in a ushort.
            outValue = (ushort)Math.Round(inValue * 10);
            // Skipping equal values keeps SetupChanged untouched when nothing was edited.
            if (!(HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue == outValue))
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = outValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
            return;
        }
    }
}
