/*
 * Lets the user edit the device's Alarm 1 on-value as a voltage. The constructor turns the stored
 * raw count into volts (raw × 0.1 + 7) and shows it with a decimal part. The ReturnToPage event
 * handler parses the entry, checks that it lies between 7 and 70, and converts it back to a raw
 * count. It writes the count to the shared decoder's device only when the value changed, and then
 * sets the SetupChanged flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Globalization;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueVoltageScreen : ContentPage
    {
        /// <summary>
        /// Shared decoder: the constructor reads its UsedDevice value and ReturnToPage writes it
        /// back.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        CultureInfo info;
        public ExpertModularAlarm1OnValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            float FloatVal = 0;
            // Raw count is tenths of a volt above 7, so raw 50 gives 50 × 0.1 + 7 = 12.
            FloatVal = (float)(((float)(UsedDecoder.UsedDevice.DataDump_Alarm1OnValue)) * 0.1 + 7);
            Alarm1OnValueBox.Text = FloatVal.ToString();

            info = CultureInfo.CurrentCulture;
            // Appends ",0" or ".0" so that whole values like "12" show a decimal part in the
            // culture's separator. Any other separator leaves the text as is.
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
            }
        }
        private async void ReturnToPage(object sender, EventArgs e)
        {
            float FloatVal = 0;
            // Switches either separator to the current culture's one, because float.Parse uses
            // that culture, so "12.5" and "12,5" parse alike.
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
            }

            try
            {
                FloatVal = float.Parse(Alarm1OnValueBox.Text);
            }
            catch (Exception xp)
            {
                // An empty box leaves the page without saving anything.
                if(Alarm1OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                // DisplayAlert returns true for "Change value", which refocuses the box and
                // selects its text. "Cancel" leaves without saving.
                if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
            }


            ushort ToReturnVal = 0;

            // Accepted range is 7 to 70 volts inclusive, which is raw 0 to 630.
            if (FloatVal < 7)
            {
                if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
            }

            if (FloatVal > 70)
            {
                if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
            }
            // Inverse of the constructor's conversion: 12.5 gives (12.5 − 7) × 10 = 55. Rounding
            // absorbs float error such as 54.9999.
            ToReturnVal = (ushort)(Math.Round((FloatVal - 7) * 10));

            // SetupChanged is only set to 1 when the value really changes, so re-entering the same
            // value does not mark the setup as modified.
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != ToReturnVal)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = ToReturnVal;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
            return;
        }
    }
}
