/*
 * Lets the user view and edit the device's Alarm 3 on-value as a decimal level, converting between
 * the stored integer code and that level with a three-segment piecewise scale. The constructor
 * decodes the current code from the shared decoder's device into the text box. ReturnToPage parses
 * the edited text, checks it against 1.0 to 600, encodes it back and stores it on the same device
 * object with a change flag before popping the page. An empty box leaves without saving, while
 * out-of-range or unparsable input offers to edit again or leave without saving.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared with the caller; its device is read in the constructor and written back in
        /// ReturnToPage.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Captured in the constructor; ReturnToPage relies on its decimal separator being set
        /// here.
        /// </summary>
        private CultureInfo info;

        public ExpertModularAlarm3OnValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            float ButtonLevel = 0;
            // Codes below 990 map in 0.1 steps to 1.0 through 99.9, e.g. code 0 gives (0+10)/10 =
            // 1.0 and 989 gives 99.9.
            if (UsedDecoder.UsedDevice.DataDump_Alarm3OnValue < 10 * (100 - 1))
            {
                ButtonLevel = (float)(UsedDecoder.UsedDevice.DataDump_Alarm3OnValue + (10 * 1)) / (float)10;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm3OnValue < ((10 * (100 - 1)) + ((200 - 100) * 2)))
            {
                // Codes 990 to 1189 map in 0.5 steps to 100.0 through 199.5, e.g. 1000 gives
                // ((1000-990)*5+1000)/10 = 105.
                ButtonLevel = (float)((UsedDecoder.UsedDevice.DataDump_Alarm3OnValue - (10 * (100 - 1))) * 5 + (10 * (100 * 1))) / (float)10;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm3OnValue < ((10 * (100 - 1)) + ((200 - 100) * 2) + ((600 - 200) * 1)))
            {
                // Codes 1190 to 1589 map in whole steps to 200 through 599; any higher code is
                // shown as 600.
                ButtonLevel = (float)((UsedDecoder.UsedDevice.DataDump_Alarm3OnValue - ((10 * (100 - 1)) + ((200 - 100) * 2))) * 10 + (10 * (200 * 1))) / (float)10;
            }
            else
            {
                ButtonLevel = 600;
            }
            // ToString formats with the current culture and drops the fraction of whole values
            // such as 105, so the switch below appends one zero decimal in that culture's
            // separator.
            Alarm3OnValueBox.Text = ButtonLevel.ToString();
            info = CultureInfo.CurrentCulture;

            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm3OnValueBox.Text.Contains(","))
                    {
                        Alarm3OnValueBox.Text = Alarm3OnValueBox.Text + ",0";
                    }
                    break;
                case ".":
                    if (!Alarm3OnValueBox.Text.Contains("."))
                    {
                        Alarm3OnValueBox.Text = Alarm3OnValueBox.Text + ".0";
                    }
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float FloatSetVoltage = 0.0f;
            // Either separator is accepted by rewriting it to the culture's own, since float.Parse
            // below reads with the current culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm3OnValueBox.Text.Contains("."))
                    {
                        Alarm3OnValueBox.Text = Alarm3OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm3OnValueBox.Text.Contains(","))
                    {
                        Alarm3OnValueBox.Text = Alarm3OnValueBox.Text.Replace(",", ".");
                    }
                    break;
            }
            try
            {
                FloatSetVoltage = float.Parse(Alarm3OnValueBox.Text);
            }
            catch (Exception)
            {
                // An empty box leaves the page with the stored code untouched; any other parse
                // failure asks whether to edit again.
                if (Alarm3OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    // Focuses and selects the whole text so the user can retype it at once.
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            ushort DataValueToSet = 0;
            // Levels below 1.0 have no code, because the lowest segment starts with 1.0 as code 0.
            if (FloatSetVoltage < 1.0f)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else if (FloatSetVoltage < 100.0f)
            {
                // Inverse of the first decoding segment, e.g. 12.3 gives 123-10 = 113; levels
                // between steps round to the nearest code.
                DataValueToSet = (ushort)Math.Round((double)((FloatSetVoltage * 10) - (10 * 1)));
            }
            else if (FloatSetVoltage < 200.0f)
            {
                // E.g. 105.0 gives (1050-1000)/5+990 = 1000, matching the decoding example.
                DataValueToSet = (ushort)Math.Round((double)(((FloatSetVoltage * 10) - (10 * (100 * 1))) / 5 + (10 * (100 - 1))));
            }
            else if (FloatSetVoltage <= 600.0f)
            {
                // The upper limit 600 encodes to (6000-2000)/10+1190 = 1590, the first code shown
                // as 600.
                DataValueToSet = (ushort)Math.Round((double)(((FloatSetVoltage * 10) - (10 * (200 * 1))) / 10 + ((10 * (100 - 1)) + ((200 - 100) * 2))));
            }
            else
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            // SetupChanged is raised only when the code really differs, so confirming an unchanged
            // level leaves the device unmarked.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != DataValueToSet)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = DataValueToSet;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
        }
    }
}
