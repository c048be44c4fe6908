/*
 * Edits a device's maintenance interval. The constructor fills the entry box from the device held
 * by the shared decoder, and ReturnToPage handles the text when the page is left. ReturnToPage
 * adjusts the decimal separator, parses the text and checks that it lies from 100 to 100000. It
 * then encodes the value as a step count, writes it back to that same device object and flags the
 * change before popping the page. Text that cannot be parsed or is out of range shows an alert
 * offering to edit again or leave.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularMaintenanceIntervalScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        CultureInfo info;

        public ExpertModularMaintenanceIntervalScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            info = CultureInfo.CurrentCulture;

            // Drops the last character of the stored interval string, so that string must have at
            // least one character.
            MaintenaceIntervalBox.Text = UsedDecoder.UsedDevice.DataDump_String_MaintenaceInterval.Substring(0, UsedDecoder.UsedDevice.DataDump_String_MaintenaceInterval.Length - 1);
        }

        async void ReturnToPage(object sender, EventArgs e)
        {
            // float.Parse uses the current culture, so typing either "." or "," works. Cultures
            // with any other separator leave the text unchanged.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if ((MaintenaceIntervalBox.Text.Contains(".")))
                    {
                        MaintenaceIntervalBox.Text = MaintenaceIntervalBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if ((MaintenaceIntervalBox.Text.Contains(",")))
                    {
                        MaintenaceIntervalBox.Text = MaintenaceIntervalBox.Text.Replace(",", ".");
                    }
                    break;
            }

            float InvertFloat;
            ushort SettingValueDecoded;

            try
            {
                InvertFloat = float.Parse(MaintenaceIntervalBox.Text); //convert value
            }
            catch (Exception error)
            {
                error.ToString();

                // An empty box leaves the page without touching the stored value.
                if (MaintenaceIntervalBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else
                {
                    // DisplayAlert returns true for "Change value"; the entry is then focused with
                    // all of its text selected for retyping.
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                    {
                        MaintenaceIntervalBox.Focus();
                        MaintenaceIntervalBox.CursorPosition = 0;
                        MaintenaceIntervalBox.SelectionLength = (MaintenaceIntervalBox.Text != null ? MaintenaceIntervalBox.Text.Length : 0);
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                }
                return;
            }

            SettingValueDecoded = 0;

            // Rounding to a whole number first keeps the division and remainder below working on
            // integer values.
            InvertFloat = (float)Math.Round(InvertFloat);

            if (InvertFloat < 100) //set lower limit
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    MaintenaceIntervalBox.Focus();
                    MaintenaceIntervalBox.CursorPosition = 0;
                    MaintenaceIntervalBox.SelectionLength = (MaintenaceIntervalBox.Text != null ? MaintenaceIntervalBox.Text.Length : 0);
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }
            if (InvertFloat > 100000) //set upper limit
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    MaintenaceIntervalBox.Focus();
                    MaintenaceIntervalBox.CursorPosition = 0;
                    MaintenaceIntervalBox.SelectionLength = (MaintenaceIntervalBox.Text != null ? MaintenaceIntervalBox.Text.Length : 0);
                }
                else
                {
                    await Navigation.PopAsync();
                }
                return;
            }

            // Encodes steps of 100 above the minimum of 100. For 1280, (1280 - 100) / 100 = 11.8,
            // which the cast truncates to 11. The remainder 80 is above 50, so the result becomes
            // 12. For 1250 the remainder is exactly 50, so it stays 11. The maximum of 100000
            // gives 999, which fits a ushort.
            SettingValueDecoded = (ushort)((InvertFloat - 100) / 100);

            if (((InvertFloat - 100) % 100) > 50) //round value
            {
                SettingValueDecoded += 1;
            }

            // SetupChanged is set only when the encoded value actually differs from the one
            // stored.
            if (HomeScreenDecoder.UsedDevice.DataDump_MaintenaceInterval != SettingValueDecoded)
            {
                HomeScreenDecoder.UsedDevice.DataDump_MaintenaceInterval = SettingValueDecoded;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
        }
    }
}
