/*
 * Lets the user view and edit the device's alarm 2 on-value as a decimal with one fractional
 * digit, while the device record stores it as a whole number of tenths. The constructor scales the
 * stored value by 0.1 into the entry box and pads it to show a fractional digit. ReturnToPage
 * normalizes the decimal separator, parses, checks the 0 to 50 range and writes the value back in
 * tenths. Both methods rely on the culture captured in the constructor.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// Its UsedDevice supplies the value shown on load and receives the edited value on return.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set once in the constructor; ReturnToPage reads its decimal separator.
        /// </summary>
        private CultureInfo info;

        public ExpertModularAlarm2OnValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // The stored value is in tenths, so 123 is shown as 12.3.
            float tempFloat = (float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue * 0.1);
            Alarm2OnValueBox.Text = tempFloat.ToString();
            info = CultureInfo.CurrentCulture;
            string format = info.NumberFormat.NumberDecimalSeparator;
            // ToString drops the fraction of whole numbers, so 5 would show as "5"; this pads it
            // to "5,0" or "5.0". Other separators get no padding.
            switch (format)
            {
                case ",":
                    if (!Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text + ",0";
                    }
                    break;

                case ".":
                    if (!Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text + ".0";
                    }
                    break;

            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float tempFloat = 0;
            string format = info.NumberFormat.NumberDecimalSeparator;
            // Either separator is accepted by rewriting it to the culture's own, so float.Parse,
            // which uses the current culture, reads "12.3" and "12,3" alike.
            switch (format)
            {
                case ",":
                    if (Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(".", ",");
                    }
                    break;

                case ".":
                    if (Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(",", ".");
                    }
                    break;

            }

            try
            {
                tempFloat = float.Parse(Alarm2OnValueBox.Text);
            }
            catch (Exception exception)
            {
                // An empty box leaves without saving; any other unparsable text gets the same
                // prompt as an out-of-range value.
                if (Alarm2OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        Alarm2OnValueBox.Focus();
                        Alarm2OnValueBox.CursorPosition = 0;
                        Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text?.Length ?? 0;
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                }
                return;
            }

            UInt16 tempInt = 0;
            // Valid range is 0 to 50 inclusive. "Change value" selects the whole text for
            // retyping, and Cancel leaves without saving.
            if (tempFloat < 0)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm2OnValueBox.Focus();
                    Alarm2OnValueBox.CursorPosition = 0;
                    Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
            else if (tempFloat > 50)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm2OnValueBox.Focus();
                    Alarm2OnValueBox.CursorPosition = 0;
                    Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
            else
            {
                // Converts back to tenths with rounding: 12.34 becomes 123.4 and is stored as 123.
                // The maximum of 50 becomes 500, which fits in UInt16.
                tempInt = (UInt16)Math.Round((tempFloat * 10));

                // Only an actual change sets SetupChanged, so confirming the same value does not
                // mark the setup as changed.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != tempInt)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = tempInt;
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
                await Navigation.PopAsync();
            }
        }
    }
}
