/*
 * Lets the user view and edit the device's alarm 4 off value, converting between the raw stored
 * code and the number shown in the entry box. The constructor decodes the raw code with three
 * linear bands and adds a decimal digit that matches the current culture. ReturnToPage normalises
 * the separator, parses the text and encodes it back with the inverse bands. It writes to the
 * shared device and raises SetupChanged only when the code differs. Input that cannot be parsed or
 * is out of range lets the user retry or leave without saving.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;
using System.Timers;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared with the calling page; its device is read in the constructor and written in
        /// ReturnToPage.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and reused by ReturnToPage, so both use the same separator.
        /// </summary>
        CultureInfo info;
        public ExpertModularAlarm4OffValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            float tempFloat = 0.0f;

            // Raw codes below 990 step by 0.1 from 1.0 (500 shows 51). Codes 990 to 1189 step by
            // 0.5 from 100 (1000 shows 105). Codes 1190 to 1589 step by 1 from 200. Any higher
            // code shows 600.
            if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue < 990)
                tempFloat = ((float)((UsedDecoder.UsedDevice.DataDump_Alarm4OffValue + 10) / 10.0d));

            else if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue < 1190)
                tempFloat = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm4OffValue - 990) * 5.0d + 1000.0d) / 10.0d);

            else if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue < 1590)
                tempFloat = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm4OffValue - 1190) * 10.0d + 2000.0d) / 10.0d);

            else
                tempFloat = 600;

            Alarm4OffValueBox.Text = tempFloat.ToString();

            info = CultureInfo.CurrentCulture;
            // Whole numbers print with no separator, so ",0" or ".0" is appended; other separators
            // leave the text unchanged.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm4OffValueBox.Text.Contains(","))
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text + ",0";
                    break;
                case ".":
                    if (!Alarm4OffValueBox.Text.Contains("."))
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text + ".0";
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float tempSetPointValue = 0;
            // Either separator the user typed is rewritten to the culture's own, because
            // float.Parse reads the text with the current culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm4OffValueBox.Text.Contains("."))
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(".", ",");
                    break;
                case ".":
                    if (Alarm4OffValueBox.Text.Contains(","))
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(",", ".");
                    break;
            }

            try
            {
                tempSetPointValue = float.Parse(Alarm4OffValueBox.Text);
            }
            catch (Exception)
            {
                // An empty box leaves the page without touching the device.
                if (Alarm4OffValueBox.Text == "")
                    await Navigation.PopAsync();

                else
                {
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        Alarm4OffValueBox.Focus();
                        Alarm4OffValueBox.CursorPosition = 0;
                        Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                }

                return;
            }

            UInt16 tempSetPointBuffer = 0;

            // These bands invert the decoding. For example, 51 encodes to 500, 105 to (1050 -
            // 1000) / 5 + 990 = 1000, and 600 to 1590, which decodes back to 600. Values below 1
            // or above 600 are rejected.
            if (tempSetPointValue < 1)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }

                return;
            }
            else if (tempSetPointValue < 100)
                tempSetPointBuffer = (UInt16)Math.Round(tempSetPointValue * 10.0f - 10.0f);

            else if (tempSetPointValue < 200)
                tempSetPointBuffer = (UInt16)Math.Round((tempSetPointValue * 10.0f - 1000.0f) / 5.0f + 990.0f);

            else if (tempSetPointValue <= 600)
                tempSetPointBuffer = (UInt16)Math.Round((tempSetPointValue * 10.0f - 2000.0f) / 10.0f + 1190.0f);

            else
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }

                return;
            }

            // Saving an unedited value leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != tempSetPointBuffer)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = tempSetPointBuffer;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }
    }
}
