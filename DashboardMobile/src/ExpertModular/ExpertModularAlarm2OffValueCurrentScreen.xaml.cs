/*
 * Lets the user view and edit the alarm 2 off threshold, in amps, of the device held by a shared
 * decoder. The constructor decodes the device's stored code into amps across three bands with
 * different step sizes, then shows the value with the current culture's decimal separator.
 * ReturnToPage, an event handler, parses the edited text and re-encodes it with the inverse band
 * formulas. It writes the code back and sets SetupChanged only when the code differs. An empty or
 * cancelled entry leaves the page without changing the device, while "Change value" keeps the page
 * open for a new entry.
 */
using System;
using System.Globalization;

using Xamarin.Forms;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularAlarm2OffValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Kept so ReturnToPage writes the new code to the same device object the constructor read
        /// from.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and read again in ReturnToPage, so both use the same decimal
        /// separator.
        /// </summary>
        CultureInfo info;
        public ExpertModularAlarm2OffValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            float ValueFloat = 0;

            if(UsedDecoder.UsedDevice.DataDump_Alarm2OffValue < 990) //1-100A
            {
                // 0.1 A steps: (code + 10) / 10, so 0 gives 1.0 A and 989 gives 99.9 A.
                ValueFloat = (UsedDecoder.UsedDevice.DataDump_Alarm2OffValue + 10) / 10.0f;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm2OffValue < 1190) //100-200A
            {
                // 0.5 A steps: 990 gives 100 A and 1189 gives 199.5 A.
                ValueFloat = ((UsedDecoder.UsedDevice.DataDump_Alarm2OffValue - 990f) * 5f + 1000f) / 10f;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm2OffValue < 1590) //200-600A
            {

                // 1 A steps: 1190 gives 200 A and 1589 gives 599 A.
                ValueFloat = ((UsedDecoder.UsedDevice.DataDump_Alarm2OffValue - 1190f) * 10f + 2000f) / 10f;
            }
            else //equal to or higher than 600A
            {
                // Every code from 1590 up shows as 600 A, and ReturnToPage encodes 600 A back to
                // 1590.
                ValueFloat = 600.0f;
            }

            Alarm2OffValueBox.Text = (ValueFloat).ToString();

            info = CultureInfo.CurrentCulture;

            // Whole values print without a decimal part, so one is appended in the culture's
            // style, e.g. "600" becomes "600.0" or "600,0".
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm2OffValueBox.Text.Contains(","))
                    {
                        Alarm2OffValueBox.Text += ",0";
                    }
                    break;
                case ".":
                    if (!Alarm2OffValueBox.Text.Contains("."))
                    {
                        Alarm2OffValueBox.Text += ".0";
                    }
                    break;
            }
        }

        async void ReturnToPage(object sender, System.EventArgs e)
        {
            float ValueFloat = 0;

            // Swaps the other separator for the culture's one, because float.Parse here uses the
            // current culture; e.g. "12.5" becomes "12,5" under a comma culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm2OffValueBox.Text.Contains("."))
                    {
                        Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm2OffValueBox.Text.Contains(","))
                    {
                        Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            try
            {
                ValueFloat = float.Parse(Alarm2OffValueBox.Text);
            }
            catch (Exception exception)
            {
                // A cleared box leaves the page with the stored code unchanged.
                if (Alarm2OffValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }

                // DisplayAlert returns false for "Cancel", which discards the entry; "Change
                // value" keeps the page open and selects the whole text for retyping.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm2OffValueBox.Focus();
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text != null ? Alarm2OffValueBox.Text.Length : 0;
                    return;
                }
            }

            ushort Value = 0;
            // Accepted range is 1 to 600 A; each branch inverts the matching constructor formula
            // and rounds to the nearest code.
            if (ValueFloat < 1)//below 1A
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm2OffValueBox.Focus();
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text != null ? Alarm2OffValueBox.Text.Length : 0;
                    return;
                }
            }
            else if (ValueFloat < 100)//1-100A
            {
                // e.g. 12.3 A gives 123 - 10 = 113.
                Value = (ushort)Math.Round(ValueFloat * 10 - 10);
            }
            else if (ValueFloat < 200)//100-200A
            {
                // e.g. 150 A gives (1500 - 1000) / 5 + 990 = 1090.
                Value = (ushort)Math.Round(((ValueFloat * 10) - 1000) / 5 + 990);
            }
            else if (ValueFloat <= 600)//200-600A
            {
                // e.g. 600 A gives 4000 / 10 + 1190 = 1590.
                Value = (ushort)Math.Round((((ValueFloat * 10) - 2000) / 10) + 1190);
            }
            else
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm2OffValueBox.Focus();
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text != null ? Alarm2OffValueBox.Text.Length : 0;
                    return;
                }
            }

            // Confirming an unchanged value leaves SetupChanged untouched.
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue != Value)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = Value;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }

    }
}
