/*
 * Edits a device's fast stop voltage. The constructor turns the stored raw value into volts, using
 * a 0.1 V step and an offset chosen by device ID, and shows it with a trailing decimal in the
 * current culture's separator. ReturnToPage reverses this: it normalizes the separator, parses the
 * text and checks the range, then encodes the value back to raw units. The raw value is written
 * and the setup flagged as changed only when it differs from the stored one. Bad input raises an
 * alert that lets the user correct the value or leave without saving.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;
using Xamarin.Essentials;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStopVoltageFastScreen : ContentPage
    {
        /// <summary>
        /// The device is read here in the constructor and written back by ReturnToPage.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and used by ReturnToPage, so the separator checks on both sides
        /// use the same culture.
        /// </summary>
        private CultureInfo info;
        public SoltatecDCStopVoltageFastScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Device IDs other than 796 and 798 leave this at 0 and leave RangeLabel unchanged.
            float ScreenValue = 0;
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    // Raw units are tenths of a volt above 10 V, so a raw 25 shows as 25 * 0.1 +
                    // 10 = 12.5.
                    ScreenValue = (float)(UsedDecoder.UsedDevice.DataDump_StopVoltageFast * 0.1 + 10d);
                    const string voltageRng_712W = "Range 10.0 – 15.0V";
                    RangeLabel.Text = voltageRng_712W;
                    break;
                case 798:
                    // Same step, offset 20 V: raw 50 shows as 25.0.
                    ScreenValue = (float)(UsedDecoder.UsedDevice.DataDump_StopVoltageFast * 0.1 + 20d);
                    const string voltageRng_1224W = "Range 20.0 – 30.0V";
                    RangeLabel.Text = voltageRng_1224W;
                    break;
            }
            // ToString uses the current culture and drops a zero fraction, so 12.5 may appear as
            // "12,5" and 12 as "12".
            VoltageBox.Text = ScreenValue.ToString();

            //Set Locale to device settings
            info = CultureInfo.CurrentCulture;

            // Whole values get a ",0" or ".0" suffix, so 12 becomes "12.0". Cultures with any
            // other separator keep the bare text.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!VoltageBox.Text.Contains(","))
                    {
                        VoltageBox.Text += ",0";
                    }
                    break;
                case ".":
                    if (!VoltageBox.Text.Contains("."))
                    {
                        VoltageBox.Text += ".0";
                    }
                    break;
                default:
                    break;
            }


        }
        private async void ReturnToPage(object sender, EventArgs e)
        {
            float entrybox = 0f;

            // Either separator is rewritten to the culture's own before parsing. On a comma
            // culture "12.5" becomes "12,5", so the dot is not read as something else.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (VoltageBox.Text.Contains("."))
                    {
                        VoltageBox.Text = VoltageBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (VoltageBox.Text.Contains(","))
                    {
                        VoltageBox.Text = VoltageBox.Text.Replace(",", ".");
                    }
                    break;
                default:
                    break;
            }
            try
            {
                // A parse failure on empty text leaves the page without saving. Any other
                // unparsable text gets the same alert as an out-of-range value.
                entrybox = float.Parse(VoltageBox.Text);
            }
            catch (Exception)
            {
                if (VoltageBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    // DisplayAlert returns true for "Change value", which focuses the box and
                    // selects all its text for retyping. "Cancel" leaves the page without saving.
                    if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        VoltageBox.Focus();
                        VoltageBox.CursorPosition = 0;
                        VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                    }
                }
                return;
            }

            ushort volt = 0;

            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    // Both bounds are inclusive, so exactly 10.0 and 15.0 are accepted.
                    if (entrybox < 10d)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                        }
                        return;
                    }
                    if (entrybox > 15d)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                        }
                        return;
                    }
                    // Reverses the display formula: 12.46 gives (12.46 - 10) * 10 = 24.6, which
                    // rounds to a raw 25.
                    volt = (ushort)Math.Round((entrybox - 10d) * 10d);
                    break;
                case 798:
                    if (entrybox < 20d)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                        }
                        return;
                    }
                    if (entrybox > 30d)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                        }
                        return;
                    }
                    // 24.0 gives (24 - 20) * 10 = 40 raw.
                    volt = (ushort)Math.Round((entrybox - 20d) * 10d);
                    break;
            }

            // Re-entering the stored value does not set SetupChanged.
            if (HomeScreenDecoder.UsedDevice.DataDump_StopVoltageFast != volt)
            {
                HomeScreenDecoder.UsedDevice.DataDump_StopVoltageFast = volt;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            // Reached only after a valid entry, whether or not it changed anything.
            await Navigation.PopAsync();
        }
    }
}
