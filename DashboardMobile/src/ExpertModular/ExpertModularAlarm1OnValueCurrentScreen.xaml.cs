/*
 * Lets the user view and edit the device's alarm 1 on-value as a decimal number, stored on the
 * device as a raw 16-bit code. The constructor decodes the raw value held by the shared decoder's
 * device into the entry box using a three-segment piecewise scale. ReturnToPage encodes the typed
 * number back with the inverse scale. The culture captured in the constructor is reused there to
 * normalize the decimal separator before parsing. The device value is overwritten, and its setup
 * flagged as changed, only when the encoded value differs from the stored one.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder whose UsedDevice is read here to fill the box and updated by
        /// ReturnToPage.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Culture captured in the constructor; ReturnToPage relies on it being set before that
        /// handler runs.
        /// </summary>
        System.Globalization.CultureInfo info;
        public ExpertModularAlarm1OnValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            float DataBufferFloatValue = 0;
            // Raw codes fall into three segments: 0–989 in 0.1 steps (0→1.0, 989→99.9), 990–1189
            // in 0.5 steps (990→100, 1189→199.5) and 1190–1589 in steps of 1 (1190→200, 1589→599).
            // Any higher code shows 600.
            if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue < 990)
            {
                DataBufferFloatValue = (float)(((double)UsedDecoder.UsedDevice.DataDump_Alarm1OnValue + 10) / 10);
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue < 1190)
            {
                DataBufferFloatValue = (float)((((double)UsedDecoder.UsedDevice.DataDump_Alarm1OnValue - 990) * 5 + 1000) / 10);
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm1OnValue < 1590)
            {
                DataBufferFloatValue = (float)((((double)UsedDecoder.UsedDevice.DataDump_Alarm1OnValue - 1190) * 10 + 2000) / 10);
            }
            else
            {
                DataBufferFloatValue = 600;
            }

            Alarm1OnValueBox.Text = DataBufferFloatValue.ToString();

            // float.ToString drops the fraction of whole numbers, so a ",0" or ".0" suffix in the
            // culture's separator is added, e.g. 600 becomes "600.0". Other separators leave the
            // text as it is.
            info = System.Globalization.CultureInfo.CurrentCulture;
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm1OnValueBox.Text.Contains(","))
                    {
                        Alarm1OnValueBox.Text = Alarm1OnValueBox.Text + ",0";
                    }
                    break;
                case ".":
                    if (!Alarm1OnValueBox.Text.Contains("."))
                    {
                        Alarm1OnValueBox.Text = Alarm1OnValueBox.Text + ".0";
                    }
                    break;
                default:
                    break;
            }
        }
        private async void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            float DataBufferFloatValue = 0;

            // Either separator is accepted by rewriting it to the current culture's before
            // float.Parse, which parses with that same culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm1OnValueBox.Text.Contains("."))
                    {
                        Alarm1OnValueBox.Text = Alarm1OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm1OnValueBox.Text.Contains(","))
                    {
                        Alarm1OnValueBox.Text = Alarm1OnValueBox.Text.Replace(",", ".");
                    }
                    break;
                default:
                    break;
            }

            try
            {
                DataBufferFloatValue = float.Parse(Alarm1OnValueBox.Text);
            }
            catch (Exception err1)
            {
                // An empty box leaves the page without changing the device value.
                if (Alarm1OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    // DisplayAlert returns true for "Change value": the entry is refocused and its
                    // whole text selected for retyping. Cancel leaves the page without saving.
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        Alarm1OnValueBox.Focus();
                        Alarm1OnValueBox.CursorPosition = 0;
                        Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text != null ? Alarm1OnValueBox.Text.Length : 0;
                        return;
                    }
                    else
                    {
                        await Navigation.PopAsync();
                        return;
                    }
                }
            }

            UInt16 DataBuffer = 0;
            // Inverse of the constructor's scale, rounded to the nearest code: 99.9→989, 150→1090,
            // 600→1590, which the constructor shows again as 600. Values below 1 are rejected with
            // the same dialog.
            if (DataBufferFloatValue < 1)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text != null ? Alarm1OnValueBox.Text.Length : 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else if (DataBufferFloatValue < 100)
            {
                DataBuffer = (UInt16)Math.Round(DataBufferFloatValue * 10 - 10);
            }
            else if (DataBufferFloatValue < 200)
            {
                DataBuffer = (UInt16)Math.Round((DataBufferFloatValue * 10 - 1000) / 5 + 990);
            }
            else if (DataBufferFloatValue <= 600)
            {
                DataBuffer = (UInt16)Math.Round((DataBufferFloatValue * 10 - 2000) / 10 + 1190);
            }
            else
            {
                // Values above 600 take this branch and are not stored.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text != null ? Alarm1OnValueBox.Text.Length : 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            // A change is stored and SetupChanged set only when the code differs, so saving an
            // unchanged value leaves the flag as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != DataBuffer)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = DataBuffer;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
        }
    }
}
