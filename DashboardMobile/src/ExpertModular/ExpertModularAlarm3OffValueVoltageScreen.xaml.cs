/*
 * Lets the user view and edit the alarm 3 off value as a voltage, although the device stores it as
 * a raw count. The constructor converts the raw count from the shared decoder's device into volts
 * and shows it in the entry box. ReturnToPage runs when the user leaves the page. It parses the
 * entry, checks the range and converts the value back to the raw count. It writes the value to the
 * device only when it differs, then pops the page.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;
using static Xamarin.Forms.Button;

namespace Dashboard_Mobile.ExpertModular
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OffValueVoltageScreen : ContentPage
    {
        /// <summary>
        /// Holds the shared decoder whose UsedDevice provides the raw value here and receives the
        /// edited value in ReturnToPage.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Holds the culture captured at construction, so formatting and re-parsing agree on one
        /// decimal separator.
        /// </summary>
        CultureInfo info;

        public ExpertModularAlarm3OffValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            float TempHysteresis = 0.0f;

            // The raw value counts tenths of a volt above 7, so a raw value of 53 displays as 5.3
            // + 7 = 12.3.
            TempHysteresis = (float)(UsedDecoder.UsedDevice.DataDump_Alarm3OffValue * 0.1 + 7);

            Alarm3OffValueBox.Text = TempHysteresis.ToString();

            info = CultureInfo.CurrentCulture;

            // A whole-number value prints without decimals, so a zero is appended with the
            // culture's separator, for example 12 becomes "12,0" or "12.0".
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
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

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float TempOnValue = 0.0f;
            // Rewrites either separator to the culture's own, so float.Parse, which uses the
            // current culture, accepts both "12.3" and "12,3".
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
                TempOnValue = float.Parse(Alarm3OffValueBox.Text);
            }
            catch (Exception ex)
            {
                // An empty box leaves the page and keeps the stored value unchanged.
                if (Alarm3OffValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }

                // "Change value" returns true and selects the whole text for retyping; "Cancel"
                // leaves the page and discards the entry.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OffValueBox.Focus();
                    Alarm3OffValueBox.CursorPosition = 0;
                    Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            UInt16 TempHysteresisInt = 0;
            // Accepts 7 to 70 volts inclusive, which maps to raw values 0 to 630.
            if (TempOnValue < 7)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OffValueBox.Focus();
                    Alarm3OffValueBox.CursorPosition = 0;
                    Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            if (TempOnValue > 70)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OffValueBox.Focus();
                    Alarm3OffValueBox.CursorPosition = 0;
                    Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            // Reverses the constructor's mapping, so 12.3 gives (12.3 - 7) * 10 = 53. Rounding
            // absorbs float error such as 52.9999.
            TempHysteresisInt = (UInt16)Math.Round((TempOnValue - 7) * 10);

            // Writes back and raises SetupChanged only on a real change, so confirming an
            // untouched value does not mark the setup as modified.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != TempHysteresisInt)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = TempHysteresisInt;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }
    }
}
