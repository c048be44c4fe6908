/*
 * Shows and edits a device's alarm 3 off value, which is stored as a raw step index, as a current
 * in amperes. The constructor turns the index from the shared decoder's device into text with one
 * decimal in the current culture's format. ReturnToPage parses the edited text, maps it back to an
 * index and writes it to the same device object only when it differs, setting SetupChanged. Empty
 * input leaves without saving; unparsable or out-of-range input raises an alert that offers to
 * edit again or cancel.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime;
using System.Globalization;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OffValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared with the calling screen: UsedDevice is read here and written back on return, so
        /// the caller sees the change without a return value.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Captured in the constructor and reused by ReturnToPage, so display and parsing use the
        /// same decimal separator.
        /// </summary>
        private CultureInfo info;


        public ExpertModularAlarm3OffValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;


            // Index to amperes in three bands: 0 to 989 give 1.0 to 99.9 A in 0.1 A steps (raw 115
            // is 12.5 A), 990 to 1189 give 100.0 to 199.5 A in 0.5 A steps (raw 1090 is 150 A),
            // and 1190 to 1589 give 200 to 599 A in 1 A steps.
            float DisplayValue = 0;
            if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue < 990)
            {
                //0.1A steps
                DisplayValue = (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue + 10);
                DisplayValue /= (float)10;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue < 1190)
            {
                //0.5A steps
                DisplayValue = ((UsedDecoder.UsedDevice.DataDump_Alarm3OffValue - 990) * 5 + 1000);
                DisplayValue /= (float)10;
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm3OffValue < 1590)
            {
                //1.0A steps
                DisplayValue = ((UsedDecoder.UsedDevice.DataDump_Alarm3OffValue - 1190) * 10 + 2000);
                DisplayValue /= (float)10;
            }
            else
            {
                // Any index of 1590 or more is shown as the 600 A top value.
                DisplayValue = 600;
            }

            // ToString follows the current culture, so its separator already matches; whole values
            // such as 600 have no separator at all.
            Alarm3OffValueBox.Text = DisplayValue.ToString();

            // Get the current culture
            info = System.Globalization.CultureInfo.CurrentCulture;
            // Adds one zero decimal to whole numbers; with any other separator the bare text is
            // kept.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm3OffValueBox.Text.Contains(","))
                    {
                        Alarm3OffValueBox.Text = Alarm3OffValueBox.Text + ",0";
                    }
                    break;

                case ".":
                    if (!Alarm3OffValueBox.Text.Contains("."))
                    {
                        Alarm3OffValueBox.Text = Alarm3OffValueBox.Text + ".0";
                    }
                    break;

            }

        }

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float EnteredValue = 0;
            // Rewrites either separator to the culture's one before parsing, so "12.5" and "12,5"
            // both parse as 12.5.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm3OffValueBox.Text.Contains("."))
                    {
                        Alarm3OffValueBox.Text = Alarm3OffValueBox.Text.Replace(".", ",");
                    }
                    break;

                case ".":
                    if (Alarm3OffValueBox.Text.Contains(","))
                    {
                        Alarm3OffValueBox.Text = Alarm3OffValueBox.Text.Replace(",", ".");
                    }
                    break;
            }
            try
            {
                EnteredValue = float.Parse(Alarm3OffValueBox.Text);

            }
            catch (Exception exc)
            {
                _ = exc;
                // Parsing an emptied box throws, and that is taken as leaving without a change.
                if (Alarm3OffValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    // Cancel returns to the previous page with the stored value untouched; "Change
                    // value" keeps the page open with all of the text selected for retyping.
                    if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                    {
                        await Navigation.PopAsync();
                        return;
                    }
                    else
                    {
                        Alarm3OffValueBox.Focus();
                        Alarm3OffValueBox.CursorPosition = 0;
                        Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text != null ? Alarm3OffValueBox.Text.Length : 0;
                        return;
                    }
                }
            }


            ushort NewValue = 0;
            // Below 1 A is under the lowest step, raw 0.
            if (EnteredValue < 1f)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm3OffValueBox.Focus();
                    Alarm3OffValueBox.CursorPosition = 0;
                    Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text != null ? Alarm3OffValueBox.Text.Length : 0;
                    return;
                }
            }
            // Reverses the constructor's bands and rounds to the nearest step: 12.5 A gives 115,
            // 150 A gives 1090, 600 A gives 1590, which shows as 600 again, and 150.2 A snaps to
            // 1090.
            if (EnteredValue < 100f)
            {
                //0.1A steps
                NewValue = (ushort)Math.Round(EnteredValue * 10 - +10);
            }
            else if (EnteredValue < 200f)
            {
                //0.5A steps
                NewValue = (ushort)Math.Round((EnteredValue * 10 - 1000) / 5 + 990);
            }
            else if (EnteredValue <= 600f)
            {
                //1.0A steps
                NewValue = (ushort)Math.Round((EnteredValue * 10 - 2000) / 10 + 1190);
            }
            else
            {
                // Above 600 A there is no step, so the same alert appears as for other bad input.
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == false)
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    Alarm3OffValueBox.Focus();
                    Alarm3OffValueBox.CursorPosition = 0;
                    Alarm3OffValueBox.SelectionLength = Alarm3OffValueBox.Text != null ? Alarm3OffValueBox.Text.Length : 0;
                    return;
                }
            }

            // Only a real change sets SetupChanged, so confirming an unchanged value does not mark
            // the setup as modified.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue != NewValue)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OffValue = NewValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
            return;
        }
    }
}
