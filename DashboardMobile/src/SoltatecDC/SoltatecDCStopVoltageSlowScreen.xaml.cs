/*
 * Lets the user view and edit the device's slow stop voltage as decimal text and stores it back as
 * a whole step count. The constructor turns the raw stored value into volts at 0.1 V per step,
 * adding an offset chosen by model (10 V for the 150A model, 20 V for the 400A model). It then
 * shows the result with the current culture's decimal separator. ReturnToPage parses the edited
 * text, checks it against the model's range, converts it back to steps, sets the setup-changed
 * flag only when the value differs, and closes the page. Both methods share the decoder and the
 * culture captured in the constructor.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStopVoltageSlowScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder whose device record is read when the page opens and updated on return, so
        /// the calling page sees any change through the same object.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and read again in ReturnToPage to decide which separator to
        /// normalize to.
        /// </summary>
        CultureInfo info;
        public SoltatecDCStopVoltageSlowScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            float MyFloat = 0;


            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case (ushort)EnumFile.DeviceNames.SoltatecDC150A:
                    // Example: a stored value of 25 gives 25 × 0.1 + 10 = 12.5 V.
                    MyFloat = (float)((UsedDecoder.UsedDevice.DataDump_StopVoltageSlow * 0.1) + 10.0);
                    RangeLabel.Text = "Range 10.0 – 15.0V";
                    break;
                case (ushort)EnumFile.DeviceNames.SoltatecDC400A:

                    MyFloat = (float)((UsedDecoder.UsedDevice.DataDump_StopVoltageSlow * 0.1) + 20.0);
                    RangeLabel.Text = "Range 20.0 – 30.0V";
                    break;
                // Any other device ID leaves the value at 0 and the range label unchanged.
                default:
                    break;
            }


            VoltageBox.Text = MyFloat.ToString();
            info = CultureInfo.CurrentCulture;
            // float.ToString prints a whole number without a fraction (12 becomes "12"), so ",0"
            // or ".0" is appended to always show one decimal place; other separators get no
            // suffix.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":

                    if (VoltageBox.Text.Contains(",") == false)
                        VoltageBox.Text = VoltageBox.Text + ",0";
                    break;
                case ".":
                    if (VoltageBox.Text.Contains(".") == false)
                        VoltageBox.Text = VoltageBox.Text + ".0";
                    break;
            }
                
        }


        async void ReturnToPage(object sender, EventArgs e)
        {
            float MyFloat = 0;
            // Either separator the user types becomes the culture's own, so "12.5" still parses
            // under a comma culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":

                    if (VoltageBox.Text.Contains(".") == true)
                        VoltageBox.Text = VoltageBox.Text.Replace(".", ",");
                    break;
                case ".":
                    if (VoltageBox.Text.Contains(",") == true)
                        VoltageBox.Text = VoltageBox.Text.Replace(",", ".");
                    break;
            }
            try
            {
                // float.Parse reads the text with the current culture, which is why the separator
                // was normalized first.
                MyFloat = float.Parse(VoltageBox.Text);
            }
            catch (Exception MyEx)
            {

                // Empty text closes the page with no change; any other text that fails to parse
                // gets the same out-of-range prompt, where "Change value" returns true.
                if (VoltageBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else if (await DisplayAlert("Out of Range",null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    // Selects the whole entry so the user's next typing replaces it.
                    VoltageBox.Focus();
                    VoltageBox.CursorPosition = 0;
                    VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                    return;
                }



            }
            // For device IDs other than the two models it stays 0, and that 0 is what gets
            // compared and stored below.
            ushort NewVoltageValue = 0;
            switch (HomeScreenDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case (ushort)EnumFile.DeviceNames.SoltatecDC150A:
                    // Both bounds are inclusive, so 10.0 and 15.0 are accepted.
                    if (MyFloat < 10.0)
                    {
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                            return;
                        }

                    }
                        
                        
                    else if (MyFloat > 15.0)
                    {

                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                            return;
                        }
                    }
                    else
                    {
                        // Reverses the constructor's formula: 12.5 V gives (12.5 − 10) × 10 = 25.
                        // Math.Round absorbs float error such as 24.9999, and the accepted range
                        // maps to 0–50.
                        NewVoltageValue = (ushort)Math.Round((MyFloat - 10.0)*10);
                    }
                    break;
                case (ushort)EnumFile.DeviceNames.SoltatecDC400A:
                    if (MyFloat < 20.0)
                    {
                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                            return;
                        }

                    }
                    else if (MyFloat > 30.0)
                    {

                        if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                        {
                            await Navigation.PopAsync();
                            return;
                        }
                        else
                        {
                            VoltageBox.Focus();
                            VoltageBox.CursorPosition = 0;
                            VoltageBox.SelectionLength = VoltageBox.Text?.Length ?? 0;
                            return;
                        }
                    }
                    else
                    {
                        // The accepted 20.0–30.0 V maps to 0–100 steps; for example, 24.3 V gives
                        // 43.
                        NewVoltageValue = (ushort)Math.Round((MyFloat - 20.0) * 10);

                    }
                    break;
                default:
                    break;
            }
            // The flag is set only on a real change, so confirming the same value leaves
            // SetupChanged as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_StopVoltageSlow != NewVoltageValue)
            {
                HomeScreenDecoder.UsedDevice.DataDump_StopVoltageSlow = NewVoltageValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }
    }
}
