/*
 * Edits a device's Alarm 4 on-value through a text box. The constructor turns the raw code held by
 * the decoder's device into a display number, and the event handler ReturnToPage parses the text
 * back, converts it to a raw code and writes it to the shared device object only when it differs.
 * Both directions use the same three ranges: 1 to 99.9 in 0.1 steps, 100 to 199.5 in 0.5 steps,
 * and 200 to 600 in whole steps. The handler reuses the culture that the constructor captures.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueCurrentScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Culture captured at construction. Its decimal separator decides how the box text is
        /// formatted and how it is parsed.
        /// </summary>
        CultureInfo info;
        public ExpertModularAlarm4OnValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false); // Hides the navigation bar and its back button

            HomeScreenDecoder = UsedDecoder;

            float MenuSetting = 0;

            // Raw codes 0 to 989 map to 1.0 to 99.9, so 0 becomes 1.0 and 989 becomes 99.9.
            if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue < 990)
            {
                MenuSetting = (float)((UsedDecoder.UsedDevice.DataDump_Alarm4OnValue + 10d) / 10d);
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue < 1190)
            {
                // Raw codes 990 to 1189 map in 0.5 steps, so 1090 becomes (100*5+1000)/10 = 150.
                MenuSetting = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm4OnValue - 990d) * 5d + 1000d) / 10d);

            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue < 1590)
            {
                // Raw codes 1190 to 1589 map in whole steps, so 1340 becomes (150*10+2000)/10 =
                // 350.
                MenuSetting = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm4OnValue - 1190d) * 10d + 2000d) / 10d);
            }
            else
            {
                // Codes of 1590 and above all show as the maximum, 600.
                MenuSetting = 600;
            }

            Alarm4OnValueBox.Text = MenuSetting.ToString();
            info = CultureInfo.CurrentCulture;

            // ToString uses the current culture and drops the fraction for whole numbers, so one
            // zero digit is appended to always show a decimal. Any other separator leaves the text
            // unchanged.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm4OnValueBox.Text.Contains(","))
                    {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text + ",0";
                    }
                    break;
                case ".":
                    if (!Alarm4OnValueBox.Text.Contains("."))
                    {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text + ".0";
                    }
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float enteredValue = 0;
            ushort ConvertedValue = 0;

            // Either separator is accepted: the one the culture doesn't use is swapped in, because
            // float.Parse follows the current culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm4OnValueBox.Text.Contains("."))
                    {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm4OnValueBox.Text.Contains(","))
                    {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            try
            {
                enteredValue = float.Parse(Alarm4OnValueBox.Text);// Checks if the current text value can be parsed as a number
            }
            catch (Exception ex)
            {
                // Empty text fails to parse and is treated as leaving without saving.
                if (Alarm4OnValueBox.Text == "") // If box is empty assume user meant to exit without saving
                {
                    await Navigation.PopAsync();
                }
                else // If parse failed due to value out of range or wrong characters
                {
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) // Show message
                    {
                        // Choosing "Change value" keeps the page open with the whole text selected
                        // for retyping. Cancel leaves without saving.
                        Alarm4OnValueBox.Focus();
                        //Change cursor placement
                        Alarm4OnValueBox.CursorPosition = 0;
                        Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                }
                return;
            }

            ConvertedValue = 0;

            // Values below 1 are rejected with the same prompt as unparsable text.
            if (enteredValue < 1) // Checks if value out of range
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) // Show message
                {
                    Alarm4OnValueBox.Focus();
                    //Change cursor placement
                    Alarm4OnValueBox.CursorPosition = 0;
                    Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }
            else if (enteredValue < 100)
            {
                // Inverse of the first constructor range, so 25.3 becomes round(253-10) = 243.
                ConvertedValue = (ushort)Math.Round((enteredValue * 10) - 10);
            }
            else if (enteredValue < 200)
            {
                // Snaps to 0.5 steps, so 150.3 gives 100.6+990 = 1090.6, rounded to 1091, which
                // the constructor shows as 150.5.
                ConvertedValue = (ushort)Math.Round(((enteredValue * 10) - 1000) / 5 + 990);
            }
            else if (enteredValue <= 600)
            {
                // 600 gives 400+1190 = 1590, which the constructor's last branch shows as 600
                // again.
                ConvertedValue = (ushort)Math.Round(((enteredValue * 10) - 2000) / 10 + 1190);
            }
            else// Checks if value out of range
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) // Show message
                {
                    Alarm4OnValueBox.Focus();
                    //Change cursor placement
                    Alarm4OnValueBox.CursorPosition = 0;
                    Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }

            // SetupChanged is raised only when the raw code actually changes, so re-entering the
            // same value leaves both fields untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != ConvertedValue) // Checks if user modified the current value
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = ConvertedValue; // Stores the new value
                HomeScreenDecoder.UsedDevice.SetupChanged = 1; // Enables whenever any value is changed
            }

            await Navigation.PopAsync(); // Returns to parent page
        }
    }
}
