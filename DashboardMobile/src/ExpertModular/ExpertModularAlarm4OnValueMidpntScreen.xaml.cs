/*
 * Edits the alarm 4 on value of the device held by the shared decoder. It shows the stored tenths
 * as a decimal number and writes the value back in tenths. The constructor fills the entry from
 * UsedDevice and records the current culture. ReturnToPage uses that culture to normalise the
 * typed decimal separator before parsing. It accepts 0 to 50, stores the value only when it
 * changed, flags SetupChanged and pops the page; invalid input offers a retry or leaves without
 * writing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Linq;

using System.Globalization;

namespace Dashboard_Mobile.ExpertModular {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueMidpntScreen : ContentPage {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Culture captured in the constructor; ReturnToPage relies on it being set.
        /// </summary>
        private CultureInfo info;

        public ExpertModularAlarm4OnValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder) {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // The device keeps tenths, so a stored 125 shows as 12.5.
            Alarm4OnValueBox.Text = ((float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue * 0.1)).ToString();

            info = CultureInfo.CurrentCulture;
            string sDecimalSeparator = info.NumberFormat.NumberDecimalSeparator;
            // A whole number such as 120 prints as "12" with no separator, so one is appended to
            // give "12,0" or "12.0" in the culture's format.
            if (sDecimalSeparator == ",") {
                if (!Alarm4OnValueBox.Text.Contains(",")) {
                    Alarm4OnValueBox.Text += ",0";
                }
            }
            else if (sDecimalSeparator == ".") {
                if (!Alarm4OnValueBox.Text.Contains(".")) {
                    Alarm4OnValueBox.Text += ".0";
                }
            }
        }

        private async void ReturnToPage(object sender, EventArgs e) {
            float ReadValue = 0;
            // float.Parse uses the current culture, so either typed separator is rewritten to the
            // culture's one first; cultures with other separators are left untouched.
            switch (info.NumberFormat.NumberDecimalSeparator) {
                case ",":
                    if (Alarm4OnValueBox.Text.Contains(".")) {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm4OnValueBox.Text.Contains(",")) {
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            try {
                ReadValue = float.Parse(Alarm4OnValueBox.Text);
            }
            catch (Exception ex) {
                _ = ex;
                // An emptied box leaves the page without changing the device.
                if (Alarm4OnValueBox.Text == "") {
                    await Navigation.PopAsync();
                    return;
                }

                // DisplayAlert returns true for "Change value"; Cancel leaves the page with the
                // device unchanged.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false) {
                    await Navigation.PopAsync();
                    return;
                }

                // Selecting the whole text lets the user type over it directly.
                Alarm4OnValueBox.Focus();
                Alarm4OnValueBox.CursorPosition = 0;
                Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                return;
            }

            ushort WriteValue = 0;

            if (ReadValue < 0) {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false) {
                    await Navigation.PopAsync();
                    return;
                }

                Alarm4OnValueBox.Focus();
                Alarm4OnValueBox.CursorPosition = 0;
                Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                return;
            }
            else if (ReadValue > ((float)(500 * 0.1))) {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false) {
                    await Navigation.PopAsync();
                    return;
                }

                Alarm4OnValueBox.Focus();
                Alarm4OnValueBox.CursorPosition = 0;
                Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text?.Length ?? 0;
                return;
            }

            // Converts back to tenths with rounding: 12.34 becomes 123.4 and is stored as 123. The
            // range checks above keep the result within 0 to 500, which fits a ushort.
            WriteValue = (ushort)Math.Round(ReadValue * 10);
            // Only a real change sets SetupChanged, so confirming the unchanged value marks
            // nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != WriteValue) {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = WriteValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }
    }
}
