/*
 * A page that shows and edits the device's alarm 1 off value as a voltage. The constructor
 * converts the stored raw value to volts and displays it with at least one decimal place, using
 * the current culture's separator. ReturnToPage parses the edited text and checks that it lies
 * between 7 and 70. It converts the value back to the raw scale, stores it and flags the setup as
 * changed only when it differs, then pops the page. Both methods share the decoder and the culture
 * captured in the constructor.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        System.Globalization.CultureInfo info;
        public ExpertModularAlarm1OffValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            float TempDataValue = 0;

            // The raw value is converted as raw * 0.1 + 7, so a raw value of 25 gives 9.5.
            TempDataValue = (float)(((QuickLinkEncoderDecoder)UsedDecoder).UsedDevice.DataDump_Alarm1OffValue * 0.1 + 7.0);
            Alarm1OffValueBox.Text = TempDataValue.ToString();

            // The culture is kept so that ReturnToPage can normalise the separator against the
            // same culture.
            info = System.Globalization.CultureInfo.CurrentCulture;
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    // Whole values such as "7" become "7,0", so the field always shows a decimal
                    // part.
                    if (!Alarm1OffValueBox.Text.Contains(","))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text + ",0";
                    }
                    break;
                case ".":
                    if (!Alarm1OffValueBox.Text.Contains("."))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text + ".0";
                    }
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float TempDataValue = 0;

            // Whichever separator the user typed is swapped for the culture's separator, so
            // float.Parse, which reads with the current culture, can accept it.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {

                case ",":
                    if (Alarm1OffValueBox.Text.Contains("."))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm1OffValueBox.Text.Contains(","))
                    {
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            try
            {
                TempDataValue = float.Parse(Alarm1OffValueBox.Text);
            }
            catch (Exception)
            {
                // Empty text leaves the page without saving. Other unparsable text offers a
                // correction, and Cancel also leaves without saving.
                if (Alarm1OffValueBox.Text != "")
                {
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        Alarm1OffValueBox.Focus();
                        Alarm1OffValueBox.CursorPosition = 0;
                        Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text != null ? Alarm1OffValueBox.Text.Length : 0;
                        return;
                    }
                }
                await Navigation.PopAsync();
                return;
            }

            UInt16 TempTransferByte = 0;
            // For out-of-range input, "Change value" selects the whole text for re-entry. Cancel
            // falls through to the pop below without storing anything.
            if (TempDataValue < 7)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text != null ? Alarm1OffValueBox.Text.Length : 0;
                    return;
                }
            }
            else if (TempDataValue > 70)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text != null ? Alarm1OffValueBox.Text.Length : 0;
                    return;
                }
            }
            else
            {
                // This inverts the display conversion, so 9.5 gives (9.5 - 7) * 10 = 25 and the 70
                // limit gives 630.
                TempTransferByte = (UInt16)Math.Round((TempDataValue - 7) * (double)10);
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue != TempTransferByte)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = TempTransferByte;
                    // The flag is raised only when the raw value actually changed.
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
            }
            await Navigation.PopAsync();
            return;
        }
    }
}
