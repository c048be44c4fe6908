/*
 * Lets the user view and edit the float voltage of one of four charge programs held in a decoder's
 * device record. The constructor decodes the stored step value into volts for the device ID, shows
 * it in VoltageBox with a decimal part in the current culture's separator, and sets the range
 * hint. ReturnToPage normalises the separator, then parses and range-checks the entry. It encodes
 * the value back into steps, writes it to the matching program field only when it differs, and
 * pops the page. ReturnToPage reuses the culture captured in the constructor, so the constructor
 * must run first.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Globalization;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCFloatVoltageScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder whose UsedDevice record supplies the stored voltage and receives the
        /// edited value; changes are written straight into that record.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Culture captured in the constructor; ReturnToPage reads its decimal separator, so it
        /// must be set before that handler runs.
        /// </summary>
        CultureInfo info;

        /// <summary>
        /// Selects the program field: 0 to 3 map to Program1 to Program4; any other value shows 0
        /// and stores nothing.
        /// </summary>
        private ushort ChargeProgramNumber;

        /// <summary>
        /// Stores the decoder and program index, then fills the entry and range label from the
        /// device record.
        /// </summary>
        public SoltatecDCFloatVoltageScreen(QuickLinkEncoderDecoder UsedDecoder, ushort ChargeProgram)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            ChargeProgramNumber = ChargeProgram;

            // Stays 0 when the device ID or program index matches no case, so the box then shows
            // "0" plus the separator suffix added below.
            float Display_FloatVoltage = 0;
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796: // 12V Charger
                    switch (ChargeProgramNumber)
                    {
                        case 0:
                            // Stored values are tenths of a volt above 12: for example, 35 gives
                            // 35 * 0.1 + 12 = 15.5 V.
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program1FloatVoltage * 0.1 + 12);
                            break;
                        case 1:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program2FloatVoltage * 0.1 + 12);
                            break;
                        case 2:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program3FloatVoltage * 0.1 + 12);
                            break;
                        case 3:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program4FloatVoltage * 0.1 + 12);
                            break;
                    }
                    RangeLabel.Text = "Range 12.0 – 16.0V";
                    break;
                case 798: // 24V Charger
                    switch (ChargeProgramNumber)
                    {
                        case 0:
                            // Same encoding offset by 24: for example, 42 gives 42 * 0.1 + 24 =
                            // 28.2 V.
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program1FloatVoltage * 0.1 + 24);
                            break;
                        case 1:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program2FloatVoltage * 0.1 + 24);
                            break;
                        case 2:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program3FloatVoltage * 0.1 + 24);
                            break;
                        case 3:
                            Display_FloatVoltage = (float)(UsedDecoder.UsedDevice.DataDump_Program4FloatVoltage * 0.1 + 24);
                            break;
                    }
                    RangeLabel.Text = "Range 24.0 – 32.0V";
                    break;
            }

            // ToString uses the current culture, so a whole value such as 12 prints as "12" with
            // no decimal part; the steps below add one.
            VoltageBox.Text = Display_FloatVoltage.ToString();




            info = CultureInfo.CurrentCulture;
            string DecimalSeparator = info.NumberFormat.NumberDecimalSeparator;
            // Appending ",0" or ".0" makes whole numbers read like "12,0" or "12.0"; cultures with
            // any other separator get no suffix.
            if (DecimalSeparator == ",")
            {
                if (!VoltageBox.Text.Contains(","))
                {
                    VoltageBox.Text = VoltageBox.Text + ",0";
                }

            }
            else if (DecimalSeparator == ".")
            {
                if (!VoltageBox.Text.Contains("."))
                {
                    VoltageBox.Text = VoltageBox.Text + ".0";
                }
            }

        }

        /// <summary>
        /// Validates the entry and saves it before leaving; each path either pops the page or
        /// returns with the entry selected for correction.
        /// </summary>
        private async void ReturnToPage(object sender, EventArgs e)
        {
            float FloatVoltage = 0;
            string DecimalSeparator = info.NumberFormat.NumberDecimalSeparator;

            // Single.Parse below uses the current culture, so a "." typed where "," is the
            // separator (or the reverse) is swapped first; "13.5" becomes "13,5" on a comma
            // culture.
            switch (DecimalSeparator)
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
                FloatVoltage = Single.Parse(VoltageBox.Text);
            }
            catch (Exception ex)
            {
                // An empty box fails to parse and is treated as cancelling: nothing is written and
                // the page closes.
                if (VoltageBox.Text == "")
                { // no entry at all, go back to settings page directly
                    await Navigation.PopAsync();
                    return;
                }
                else
                { // offer possibility to correct entry
                    // Any other unparsable text gets the same dialog as an out-of-range value; the
                    // accept button returns true.
                    bool answer = await DisplayAlert("Out of Range", null, "Change value", "Cancel");
                    if (!answer)
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // Focuses the entry and selects all its text so the next keystroke
                        // replaces the rejected value.
                        VoltageBox.Focus();
                        VoltageBox.CursorPosition = 0;
                        VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                    }
                    return;
                }
            }

            ushort App_FloatVoltage = 0;
            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 796:
                    // Bounds are inclusive: 12.0 and 16.0 pass, matching the label set in the
                    // constructor; anything outside opens the correction dialog.
                    if (FloatVoltage < 12)
                    {
                        bool answer = await DisplayAlert("Out of Range", null, "Change value", "Cancel");
                        if (!answer)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                        }
                        return;
                    }
                    else if (FloatVoltage > 16)
                    {
                        bool answer = await DisplayAlert("Out of Range", null, "Change value", "Cancel");
                        if (!answer)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                        }
                        return;
                    }
                    // Reverses the display encoding: 13.7 gives (13.7 - 12) * 10, which rounds to
                    // 17; rounding absorbs float error such as 16.9999. The range check keeps the
                    // result within 0 to 40.
                    App_FloatVoltage = (ushort)Math.Round((FloatVoltage - 12) * 10);
                    break;
                case 798:
                    if (FloatVoltage < 24)
                    {
                        bool answer = await DisplayAlert("Out of Range", null, "Change value", "Cancel");
                        if (!answer)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                        }
                        return;
                    }
                    else if (FloatVoltage > 32)
                    {
                        bool answer = await DisplayAlert("Out of Range", null, "Change value", "Cancel");
                        if (!answer)
                        {
                            await Navigation.PopAsync();
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text != null ? VoltageBox.Text.Length : 0;
                        }
                        return;
                    }
                    // Same for the 24 V offset: 24 to 32 maps to 0 to 80, so 27.5 becomes (27.5 -
                    // 24) * 10 = 35.
                    App_FloatVoltage = (ushort)Math.Round((FloatVoltage - 24) * 10);
                    break;
            }

            // Writes only into the field chosen by ChargeProgramNumber.
            switch (ChargeProgramNumber)
            {
                case 0:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program1FloatVoltage != App_FloatVoltage)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program1FloatVoltage = App_FloatVoltage;
                        // SetupChanged is set only when the stored value really changes, so
                        // confirming an unchanged value leaves the flag as it was.
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 1:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program2FloatVoltage != App_FloatVoltage)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program2FloatVoltage = App_FloatVoltage;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 2:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program3FloatVoltage != App_FloatVoltage)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program3FloatVoltage = App_FloatVoltage;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                case 3:
                    if (HomeScreenDecoder.UsedDevice.DataDump_Program4FloatVoltage != App_FloatVoltage)
                    {
                        HomeScreenDecoder.UsedDevice.DataDump_Program4FloatVoltage = App_FloatVoltage;
                        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                    }
                    break;
                default:
                    break;
            }

            // Closes the page after the write step, whether or not the value changed.
            await Navigation.PopAsync();
        }
    }
}
