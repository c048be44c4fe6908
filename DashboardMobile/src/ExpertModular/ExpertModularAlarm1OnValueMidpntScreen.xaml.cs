/*
 * Lets the user view and edit the Alarm 1 on-value of the device held by the shared decoder. The
 * device stores this value as an integer in tenths, so the constructor divides it by ten for
 * display and ReturnToPage multiplies it back by ten. ReturnToPage reads the box under the current
 * culture's decimal separator and accepts values from 0 to 50 only. It writes the value back only
 * when it differs from the stored one, then closes the page.
 */
using Dashboard_Mobile.Themes;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OnValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// Supplied by the caller; its UsedDevice is both read here and written back by
        /// ReturnToPage.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Captured in the constructor so that ReturnToPage normalizes input against the same
        /// decimal separator that was used for display.
        /// </summary>
        System.Globalization.CultureInfo info;


        public ExpertModularAlarm1OnValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Converts tenths to units, e.g. a stored 125 is shown as 12.5.
            float UsedValue = (float)((double)(HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue) * 0.1);
            Alarm1OnValueBox.Text = UsedValue.ToString();

            info = System.Globalization.CultureInfo.CurrentCulture;
            // Appends a decimal part to whole numbers, so a stored 120 shows as "12,0" or "12.0"
            // depending on the culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":

                    if (!Alarm1OnValueBox.Text.Contains(",")) { Alarm1OnValueBox.Text = Alarm1OnValueBox.Text + ",0"; }
                    break;

                case ".":

                    if (!Alarm1OnValueBox.Text.Contains(".")) { Alarm1OnValueBox.Text = Alarm1OnValueBox.Text + ".0"; }
                    break;
            }
        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float UsedValue = 0;
            // Swaps the other decimal mark for the culture's own, so "12.5" typed under a comma
            // culture parses as "12,5".
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":

                    if (Alarm1OnValueBox.Text.Contains(".")) { Alarm1OnValueBox.Text = Alarm1OnValueBox.Text.Replace(".", ",");  }
                    break;

                case ".":

                    if (Alarm1OnValueBox.Text.Contains(",")) { Alarm1OnValueBox.Text = Alarm1OnValueBox.Text.Replace(",", "."); }
                    break;
            }

            try { UsedValue = float.Parse(Alarm1OnValueBox.Text); }
            catch (Exception ex)
            {
                // An empty box closes the page without saving and without a prompt.
                if (Alarm1OnValueBox.Text == "") { await Navigation.PopAsync(); return; }

                // "Change value" returns true, which refocuses the box and selects all its text;
                // Cancel closes without saving.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) 
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

            ushort NewSetPoint = 0;

            // The accepted range is 0 to 50 inclusive.
            if (UsedValue < 0)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else if (UsedValue > 50)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OnValueBox.Focus();
                    Alarm1OnValueBox.CursorPosition = 0;
                    Alarm1OnValueBox.SelectionLength = Alarm1OnValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else { NewSetPoint = (ushort)(Math.Round(UsedValue * 10)); }

            // SetupChanged is raised only when the value actually changes.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue != NewSetPoint) 
            { 
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OnValue = NewSetPoint; 
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
            return;

        }
    }
}
