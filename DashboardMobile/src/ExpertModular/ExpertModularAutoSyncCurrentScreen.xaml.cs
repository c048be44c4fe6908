/*
 * Lets the user view and edit a device's auto-sync current. The constructor reads the stored raw
 * value from the decoder's device, turns it into display units (raw × 0.1 + 0.5) and shows it with
 * one decimal in the current culture's format. ReturnToPage reverses that conversion. It accepts
 * only values from 0.5 to 10, writes a changed value back to the same device object and sets
 * SetupChanged to 1. The culture captured in the constructor is reused by ReturnToPage, so the
 * constructor must run first.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAutoSyncCurrentScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        CultureInfo info;

        public ExpertModularAutoSyncCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            float valueToDisplay = 0;
            // For example, a raw value of 15 gives 15 × 0.1 + 0.5 = 2.0. That prints as "2", which
            // the switch below then extends.
            valueToDisplay = Convert.ToSingle(UsedDecoder.UsedDevice.DataDump_AutoSyncCurrent * 0.1 + 0.5);
            AutoSyncCurrentValueBox.Text = valueToDisplay.ToString();

            info = CultureInfo.CurrentCulture;
            // Whole numbers get a trailing zero after the culture's separator. Any other separator
            // leaves the text as it is.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!AutoSyncCurrentValueBox.Text.Contains(",")) AutoSyncCurrentValueBox.Text = AutoSyncCurrentValueBox.Text + ",0";
                    break;
                case ".":
                    if (!AutoSyncCurrentValueBox.Text.Contains("."))
                    { AutoSyncCurrentValueBox.Text = AutoSyncCurrentValueBox.Text + ".0"; }
                    break;
            }
        }

        async void ReturnToPage(object sender, EventArgs e)
        {
            float valueToModify = 0;

            // float.Parse uses the current culture, so either separator the user typed is first
            // converted to the culture's own one.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (AutoSyncCurrentValueBox.Text.Contains(".")) { AutoSyncCurrentValueBox.Text = AutoSyncCurrentValueBox.Text.Replace(".", ","); }
                    break;
                case ".":
                    if (AutoSyncCurrentValueBox.Text.Contains(",")) { AutoSyncCurrentValueBox.Text = AutoSyncCurrentValueBox.Text.Replace(",", "."); }
                    break;
            }

            try
            { valueToModify = float.Parse(AutoSyncCurrentValueBox.Text); }
            catch (Exception ex)
            {
                _ = ex;
                // Clearing the box leaves without saving. Any other unparsable text is treated as
                // out of range.
                if (AutoSyncCurrentValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    // Selecting all the text lets the user retype the value at once.
                    AutoSyncCurrentValueBox.Focus();
                    AutoSyncCurrentValueBox.CursorPosition = 0;
                    AutoSyncCurrentValueBox.SelectionLength = AutoSyncCurrentValueBox.Text?.Length ?? 0;
                }
                return;
            }

            ushort valueToSend = 0;

            // The accepted range is 0.5 to 10 inclusive.
            if (valueToModify < 0.5)
            {
                if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    AutoSyncCurrentValueBox.Focus();
                    AutoSyncCurrentValueBox.CursorPosition = 0;
                    AutoSyncCurrentValueBox.SelectionLength = AutoSyncCurrentValueBox.Text?.Length ?? 0;
                }
                return;
            }
            else if (valueToModify > 10)
            {
                if (!(await DisplayAlert("Out of Range", null, "Change value", "Cancel")))
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    AutoSyncCurrentValueBox.Focus();
                    AutoSyncCurrentValueBox.CursorPosition = 0;
                    AutoSyncCurrentValueBox.SelectionLength = AutoSyncCurrentValueBox.Text?.Length ?? 0;
                }
                return;
            }
            else
            {
                // This is the inverse of the constructor's formula. For example, 2.0 becomes (2.0
                // − 0.5) × 10 = 15, and 10 becomes 95.
                valueToSend = (ushort)Math.Round((valueToModify - 0.5) * 10);

                // SetupChanged is flagged only when the stored value actually differs.
                if (HomeScreenDecoder.UsedDevice.DataDump_AutoSyncCurrent != valueToSend)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_AutoSyncCurrent = valueToSend;

                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
                await Navigation.PopAsync();
                return;
            }
        }
    }
}
