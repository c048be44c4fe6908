/*
 * Lets the user edit the device's alarm 2 on-value in volts. The constructor turns the stored raw
 * count into volts (raw × 0.1 + 7) for the text box. ReturnToPage parses the edited text, accepts
 * only 7 to 70, converts it back to a raw count and writes it to the shared device object, then
 * pops the page. Both methods rely on the current culture's decimal separator, stored in info, so
 * the text stays parseable.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.Globalization;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnValueVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor, so ReturnToPage can assume it is not null.
        /// </summary>
        private CultureInfo info;
        public ExpertModularAlarm2OnValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            float tempfloat = 0;
            // Raw 0 shows 7 V and raw 630 shows 70 V, the two ends ReturnToPage accepts.
            tempfloat = (float)((float)(UsedDecoder.UsedDevice.DataDump_Alarm2OnValue) * 0.1 + 7);
            Alarm2OnValueBox.Text = tempfloat.ToString();
            info = CultureInfo.CurrentCulture;
            // ToString drops the fraction of whole numbers, so raw 30 shows "10" and gets "10.0"
            // or "10,0". Other separators are left as they are.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case (","):
                    if (!Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text + ",0";
                    }
                    break;
                case ("."):
                    if (!Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text + ".0";
                    }
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float tempfloat = 0;
            // Swaps in the culture's separator so "12.5" typed under a comma culture still parses,
            // since float.Parse uses the current culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case (","):
                    if (Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ("."):
                    if (Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(",", ".");
                    }
                    break;
            }
            try
            {
                tempfloat = float.Parse(Alarm2OnValueBox.Text);
            }
            catch (Exception ex)
            {
                // An empty box leaves the page without touching the stored value.
                if(Alarm2OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                // Cancel leaves without saving, while Change value selects the whole text so the
                // user can retype.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text != null ? Alarm2OnValueBox.Text.Length : 0;
                return;
            }
            ushort tempUShort = 0;

            // Both bounds are inclusive, so exactly 7 and 70 are accepted.
            if (tempfloat < 7)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text != null ? Alarm2OnValueBox.Text.Length : 0;
                return;
            }
            if(tempfloat > 70)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = Alarm2OnValueBox.Text != null ? Alarm2OnValueBox.Text.Length : 0;
                return;
            }
            // This reverses the constructor: 12.5 V gives (12.5 − 7) × 10 = 55. Rounding absorbs
            // float error such as 12.3 giving 52.99.
            tempUShort = (ushort)Math.Round((tempfloat - (float)7) * 10);
            // SetupChanged is set only when the count really differs, so saving an unchanged value
            // doesn't flag the setup.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != tempUShort)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = tempUShort;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
            return;
        }
    }
}
