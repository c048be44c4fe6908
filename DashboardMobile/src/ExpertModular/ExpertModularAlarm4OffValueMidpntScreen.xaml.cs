/*
 * Lets the user view and change one stored device value that is kept in tenths. The constructor
 * reads it from the device shared through the decoder, divides by ten, and shows it with at least
 * one decimal. ReturnToPage parses the entry and accepts only 0 to 50. It writes the value back
 * times ten, sets SetupChanged when it differs, then pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// Holds the device that the caller also uses, so changes written here are seen after the
        /// page is popped.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Captured in the constructor and reused by ReturnToPage to choose the separator for
        /// normalizing the text.
        /// </summary>
        CultureInfo info;

        public ExpertModularAlarm4OffValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stored tenths become display units, so 235 shows as 23.5 in the current culture's
            // format.
            Alarm4OffValueBox.Text = ((float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue * 0.1)).ToString();

            info = System.Globalization.CultureInfo.CurrentCulture;

            // A whole value such as 200 becomes "20", so ",0" or ".0" is appended to show "20,0"
            // or "20.0". Any other separator leaves the text as it is.
            if (info.NumberFormat.NumberDecimalSeparator == ",")
            {
                if (!(Alarm4OffValueBox.Text).Contains(","))
                {
                    Alarm4OffValueBox.Text = String.Concat((Alarm4OffValueBox.Text), ",0");
                }
            }
            else if (info.NumberFormat.NumberDecimalSeparator == ".")
            {
                if (!(Alarm4OffValueBox.Text).Contains("."))
                {
                    Alarm4OffValueBox.Text = String.Concat((Alarm4OffValueBox.Text), ".0");
                }
            }
        }

        private async void ReturnToPage(System.Object sender, EventArgs e)
        {
            float ReceivedValue = 0.0f;

            // Rewrites either separator to the culture's own so float.Parse accepts it; under a
            // comma culture "12.5" becomes "12,5".
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if ((Alarm4OffValueBox.Text).Contains("."))
                    {
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if ((Alarm4OffValueBox.Text).Contains(","))
                    {
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            ushort SentValue;

            try
            {
                ReceivedValue = float.Parse(Alarm4OffValueBox.Text);
            }
            catch (Exception Error)
            {
                // An emptied box leaves the page without changing the device.
                if (Alarm4OffValueBox.Text == "")
                {
                    await this.Navigation.PopAsync();
                    return;
                }
                else if (await this.DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await this.Navigation.PopAsync();
                    return;
                }
                else
                {
                    // The alert returns true for "Change value", so the text is selected in full
                    // for retyping and the page stays open.
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                    return;
                }
            }

            SentValue = 0;

            // Accepts 0 to 50 inclusive; both out-of-range branches offer the same retry or leave
            // choice.
            if (ReceivedValue < 0.0)
            {
                if (await this.DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await this.Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                    return;
                }
            }
            else if (ReceivedValue > 50.0)
            {
                if (await this.DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await this.Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text != null ? Alarm4OffValueBox.Text.Length : 0;
                    return;
                }
            }
            else
            {
                // Rounds to whole tenths, so 23.46 becomes 235. The maximum of 50 gives 500, which
                // fits in a ushort. Math.Round sends exact midpoints to the even neighbour.
                SentValue = (ushort)Math.Round(ReceivedValue * 10);

                // Only an actual change sets SetupChanged, so confirming the same value leaves the
                // flag as it was.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != SentValue)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = SentValue;

                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }

                await this.Navigation.PopAsync();
                return;
            }
        }
    }
}
