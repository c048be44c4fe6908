/*
 * A page for editing a device's start voltage. The device stores it as a ushort in tenths of a
 * volt above a base of 10 V or 20 V, depending on its device ID. The constructor turns the stored
 * value into volts, shows the allowed range and adds a decimal separator for the current culture.
 * ReturnToPage reverses this: it fixes the separator, parses the text, checks the range and
 * converts back to tenths. Only a changed value is written to the shared device object, and then
 * SetupChanged is set. Every path ends by popping the page or by refocusing the box for another
 * try.
 */
using Dashboard_Mobile.SoltatecDC;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStartVoltageScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder whose UsedDevice is read here and written back in ReturnToPage, so the
        /// caller sees any new value.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Culture captured in the constructor so that display formatting and later parsing use the
        /// same decimal separator.
        /// </summary>
        System.Globalization.CultureInfo info;

        public SoltatecDCStartVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            float voltage = 0;
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    // Raw value is tenths of a volt above 10 V. For example, a raw 35 gives 35 *
                    // 0.1 + 10 = 13.5 V.
                    voltage = (float)((UsedDecoder.UsedDevice.DataDump_StartVoltage * 0.1) + 10);
                    RangeLabel.Text = "Range 10.0 – 15.0V";
                    break;
                case 798:
                    voltage = (float)((UsedDecoder.UsedDevice.DataDump_StartVoltage * 0.1) + 20);
                    RangeLabel.Text = "Range 20.0 – 30.0V";
                    break;
            }
            // ToString uses the current culture, so a whole value such as 15 has no separator and
            // the branches below append ",0" or ".0".
            VoltageBox.Text = voltage.ToString();
            info = System.Globalization.CultureInfo.CurrentCulture;
            var dec = info.NumberFormat.NumberDecimalSeparator;
            if (dec == ",")
            {
                if (!VoltageBox.Text.Contains(","))
                {
                    VoltageBox.Text = VoltageBox.Text + ",0";
                }
            }
            else if (dec == ".")
            {
                if (!VoltageBox.Text.Contains("."))
                {
                    VoltageBox.Text = VoltageBox.Text + ".0";
                }
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float CombinedVoltage = 0;
            // Turns the other separator into the culture's own before parsing. Under a "." culture
            // a comma is read as a group separator, so "13,5" would parse as 135 rather than 13.5.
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
            }
            try
            {
                CombinedVoltage = float.Parse(VoltageBox.Text);
            }
            catch (Exception)
            {
                // An empty box fails to parse and leaves the page without changing the stored
                // value.
                if (VoltageBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    // Focuses the box and selects all of its text so the user can type over the
                    // rejected value.
                    VoltageBox.Focus();
                    VoltageBox.CursorPosition = 0;
                    VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                    return;
                }
            }
            ushort ConvertedVoltage = 0;
            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    // Bounds match the range label (10.0 to 15.0 V), and both ends are allowed.
                    // Anything outside prompts the same choice as a parse failure.
                    if (CombinedVoltage < 10)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                    }
                    else if (CombinedVoltage > 15)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                    }
                    // Converts back to tenths above 10 V, so 13.5 gives 35. Rounding keeps a float
                    // result such as 22.99999 from truncating to 22.
                    ConvertedVoltage = (ushort)Math.Round((CombinedVoltage - 10) * 10.0);
                    break;
                case 798:
                    if (CombinedVoltage < 20)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                    }
                    else if (CombinedVoltage > 30)
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                    }
                    // Same conversion with a 20 V base, so 20.0 gives 0 and 30.0 gives 100.
                    ConvertedVoltage = (ushort)Math.Round((CombinedVoltage - 20) * 10.0);
                    break;
            }

            // SetupChanged is set only when the value really differs, so confirming an unchanged
            // voltage does not flag the setup as changed.
            if (HomeScreenDecoder.UsedDevice.DataDump_StartVoltage != ConvertedVoltage)
            {
                HomeScreenDecoder.UsedDevice.DataDump_StartVoltage = ConvertedVoltage;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
        }
    }
}
