/*
 * Lets the user edit the device's alarm 3 on-value as a voltage from 7 to 70 in steps of 0.1. The
 * constructor turns the stored raw count into volts and shows it with the current culture's
 * decimal separator. ReturnToPage parses the edited text, checks the range, and writes the raw
 * count back to the device held by the shared decoder. It then closes the page, unless the user
 * chooses to correct the value.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        CultureInfo info;

        public ExpertModularAlarm3OnValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            float Temp = 0;
            // Raw count to volts as raw × 0.1 + 7; for example, 130 gives 13 + 7 = 20.
            Temp = (float)(UsedDecoder.UsedDevice.DataDump_Alarm3OnValue * 0.1 + 7);
            Alarm3OnValueBox.Text = Temp.ToString();

            info = CultureInfo.CurrentCulture;
            // A whole number such as 20 prints as "20", so a ",0" or ".0" suffix is added to
            // always show one decimal in the culture's own separator.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm3OnValueBox.Text.Contains(","))
                    {
                        Alarm3OnValueBox.Text += ",0";
                    }
                    break;
                case ".":
                    if (!Alarm3OnValueBox.Text.Contains("."))
                    {
                        Alarm3OnValueBox.Text += ".0";
                    }
                    break;
            }
        }

        async void ReturnToPage(Object sender, EventArgs e)
        {
            float Temp = 0;

            // The user may type either separator; swapping it for the culture's own lets
            // float.Parse, which uses the current culture, read it.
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
                Temp = float.Parse(Alarm3OnValueBox.Text);
            }
            catch (Exception RangeException)
            {
                // An empty box closes the page without saving; any other unparsable text is
                // treated as out of range.
                if (Alarm3OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    // DisplayAlert returns false for "Cancel", which leaves without saving;
                    // "Change value" selects the whole text for retyping.
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        Alarm3OnValueBox.Focus();
                        Alarm3OnValueBox.CursorPosition = 0;
                        Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                    }
                }
                return;
            }
            ushort TempUshort = 0;
            // Only 7 to 70 inclusive is accepted, matching the raw counts 0 to 630.
            if (Temp < 7)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                }
                return;

            }
            else if (Temp > 70)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text != null ? Alarm3OnValueBox.Text.Length : 0;
                }
                return;
            }
            else
            {
                // Inverse of the constructor's conversion; 20.0 gives (20 − 7) × 10 = 130.
                // Rounding absorbs float error such as 129.99.
                TempUshort = (ushort)Math.Round((Temp - 7.0) * 10.0);
                // Writing and setting SetupChanged only when the count differs keeps an unedited
                // value from marking the setup as changed.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != TempUshort)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = TempUshort;
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
                await Navigation.PopAsync();
            }
        }
    }
}
