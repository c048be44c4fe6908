/*
 * Lets the user view and edit the bulk absorption voltage of one of four charge programs on the
 * device held by the shared decoder. The constructor reads the stored raw value for the chosen
 * program, turns it into volts using a base that depends on the device ID (12 V for 796, 24 V for
 * 798), and shows it with the current culture's decimal separator. ReturnToPage runs when the user
 * goes back: it normalises the separator, parses the text, checks the range, and converts volts
 * back to raw tenths above the base. It writes the result into the device object only when the
 * value changed, and marks the setup as changed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBulkAbsorptionScreen : ContentPage
    {
        #region variables
        // CAN-decoder
        QuickLinkEncoderDecoder HomeScreenDecoder;

        // Culture info for determining decimal separator
        System.Globalization.CultureInfo info;

        // Used program
        ushort ChargeProgramNumber;
        #endregion

        #region methods
        /// <summary>
        /// ChargeProgram is expected to be 0 to 3, selecting program 1 to 4. Any other program
        /// number or device ID leaves the voltage at 0 and the range label as it is.
        /// </summary>
        public SoltatecDCBulkAbsorptionScreen(QuickLinkEncoderDecoder UsedDecoder, ushort ChargeProgram)
        {
            InitializeComponent();

            // Turn off navigation bar (required for custom navigation bar)
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            ChargeProgramNumber = ChargeProgram;

            // Stays 0 when the device ID or program number matches no case, so the box then shows
            // "0,0" or "0.0".
            float Temporary = 0.0f;

            // Only device IDs 796 and 798 are handled, in both this constructor and ReturnToPage.
            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    switch (ChargeProgramNumber)
                    {
                        case 0:
                            // The stored value counts tenths of a volt above a 12 V base. For
                            // example, raw 24 gives 24 * 0.1 + 12 = 14.4 V. The maths runs in
                            // double and is then narrowed to float for display.
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program1BulkAbsorptionVoltage) * 0.1 + 12.0);
                            break;
                        case 1:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program2BulkAbsorptionVoltage) * 0.1 + 12.0);
                            break;
                        case 2:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program3BulkAbsorptionVoltage) * 0.1 + 12.0);
                            break;
                        case 3:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program4BulkAbsorptionVoltage) * 0.1 + 12.0);
                            break;
                    }
                    // This label text must match the 12 to 16 V limits checked in ReturnToPage, so
                    // change both together.
                    RangeLabel.Text = "Range 12.0 – 16.0V";
                    break;
                case 798:
                    switch (ChargeProgramNumber)
                    {
                        case 0:
                            // Same encoding as the 796 branch, but on a 24 V base. For example,
                            // raw 40 gives 40 * 0.1 + 24 = 28.0 V.
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program1BulkAbsorptionVoltage) * 0.1 + 24.0);
                            break;
                        case 1:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program2BulkAbsorptionVoltage) * 0.1 + 24.0);
                            break;
                        case 2:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program3BulkAbsorptionVoltage) * 0.1 + 24.0);
                            break;
                        case 3:
                            Temporary = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Program4BulkAbsorptionVoltage) * 0.1 + 24.0);
                            break;
                    }
                    RangeLabel.Text = "Range 24.0 – 32.0V";
                    break;
            }
            // float.ToString formats with the current culture, so the separator already matches
            // it. Whole numbers print without decimals, for example 14f becomes "14".
            VoltageBox.Text = Temporary.ToString();

            // Display correct value for decimal separator
            info = System.Globalization.CultureInfo.CurrentCulture;
            // Adds a trailing zero only to whole numbers, so "14" becomes "14,0" or "14.0".
            // Cultures with any other separator keep the plain text.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                // If we're in Europe
                case ",":
                    if (!VoltageBox.Text.Contains(",")) VoltageBox.Text = VoltageBox.Text + ",0";
                    break;
                // If we're in America
                case ".":
                    if (!VoltageBox.Text.Contains(".")) VoltageBox.Text = VoltageBox.Text + ".0";
                    break;
            }
        }

        // Close page (called by back button pressed)
        private async void ReturnToPage(object sender, EventArgs e)
        {
            // Thisvalue holds the parsed volts, and ThisUshort the raw tenths above the base that
            // will be stored.
            float Thisvalue = 0;
            ushort ThisUshort;

            // Match decimal separator to regional settings
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                // If we're in Europe
                case ",":
                    // The user may type either separator, so it is swapped to the culture's
                    // separator before Single.Parse, which reads with the current culture. For
                    // example, "14.4" becomes "14,4" in a comma culture. The change also updates
                    // the visible text.
                    if (VoltageBox.Text.Contains("."))
                    {
                        VoltageBox.Text = VoltageBox.Text.Replace(".", ",");
                    }
                    break;
                // If we're in America
                case ".":
                    if (VoltageBox.Text.Contains(","))
                    {
                        VoltageBox.Text = VoltageBox.Text.Replace(",", ".");
                    }
                    break;
            }

            // Check if value can be set
            try { Thisvalue = Single.Parse(VoltageBox.Text); }
            catch
            {
                // A parse failure on an empty box leaves the page without saving anything. Any
                // other unparsable text gets the same prompt as an out-of-range value.
                if (VoltageBox.Text == "")
                {
                    // Go back to previous page
                    await Navigation.PopAsync();
                    return;
                }

                // DisplayAlert returns true for "Change value". The page then stays open with the
                // whole text selected so it can be retyped. "Cancel" pops the page and discards
                // the entry.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    VoltageBox.Focus();
                    VoltageBox.CursorPosition = 0;
                    VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                    return;
                }
                else
                {
                    // Go back to previous page
                    await Navigation.PopAsync();
                    return;
                }
            }

            ThisUshort = 0;

            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                // Limits are inclusive, so 12.0 and 16.0 are both accepted, giving raw values 0 to
                // 40. Math.Round absorbs float error: 14.4f - 12 is about 2.4000005, times 10 is
                // 24.000005, which rounds to 24.
                case 796:
                    if (Thisvalue < 12.0)
                    {
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                        else
                        {
                            // Go back to previous page
                            await Navigation.PopAsync();
                            return;
                        }
                    }
                    else if (Thisvalue > 16.0)
                    {
                        // A value above 16 V gets the same choice as one below 12 V: edit again or
                        // leave without saving.
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                        else
                        {
                            // Go back to previous page
                            await Navigation.PopAsync();
                            return;
                        }
                    }
                    // Valid range
                    ThisUshort = (ushort)Math.Round((Thisvalue - 12.0) * 10);
                    break;
                // Accepts 24.0 to 32.0 V inclusive, giving raw values 0 to 80. For example, 28.5 V
                // gives (28.5 - 24) * 10 = 45.
                case 798:
                    if (Thisvalue < 24.0)
                    {
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                        else
                        {
                            // Go back to previous page
                            await Navigation.PopAsync();
                            return;
                        }
                    }
                    else if (Thisvalue > 32.0)
                    {
                        // A value above 32 V gets the same choice as one below 24 V.
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                            return;
                        }
                        else
                        {
                            // Go back to previous page
                            await Navigation.PopAsync();
                            return;
                        }
                    }
                    // Valid range
                    ThisUshort = (ushort)Math.Round((Thisvalue - 24.0) * 10);
                    break;
            }

            // Need to set new value?
            switch (ChargeProgramNumber)
            {
                case 0:
                    // The raw value is written, and SetupChanged set, only when it differs from
                    // what is stored. Confirming an unchanged value leaves the flag as it was.
                    // This page sets the flag to 1 and never clears it.
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program1BulkAbsorptionVoltage != ThisUshort)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program1BulkAbsorptionVoltage = ThisUshort;

                        // Something has changed in the setup values
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 1:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program2BulkAbsorptionVoltage != ThisUshort)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program2BulkAbsorptionVoltage = ThisUshort;

                        // Something has changed in the setup values
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 2:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program3BulkAbsorptionVoltage != ThisUshort)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program3BulkAbsorptionVoltage = ThisUshort;

                        // Something has changed in the setup values
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                // Program number 3 is the fourth program. A number outside 0 to 3 matches no case,
                // so nothing is written before the page closes.
                case 3:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program4BulkAbsorptionVoltage != ThisUshort)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program4BulkAbsorptionVoltage = ThisUshort;

                        // Something has changed in the setup values
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
            }

            // Go back to previous page
            await Navigation.PopAsync();
            return;
        }
        #endregion
    }
}
