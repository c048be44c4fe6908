/*
 * Lets the user edit the device's alarm 3 on value, which the device stores as an integer count of
 * tenths. The constructor shows that value in whole units, written with the current culture's
 * decimal separator. ReturnToPage swaps in the expected separator, parses the text, and rejects
 * negatives and values above 50. It writes the value back in tenths, sets SetupChanged only when
 * the value differs, and pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// Shared with the caller, so the value written to UsedDevice is seen by whoever opened
        /// this page.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Set in the constructor and read again in ReturnToPage, so both steps use the same
        /// decimal separator.
        /// </summary>
        CultureInfo info;
        public ExpertModularAlarm3OnValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // The stored value is in tenths, e.g. 125 becomes 12.5.
            float OldValue = (float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue * 0.1);

            Alarm3OnValueBox.Text = OldValue.ToString();

            info = CultureInfo.CurrentCulture;

            // Appends a zero decimal so whole numbers still show a fraction, e.g. 12 shows as
            // "12,0" under a comma culture.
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

        private async void ReturnToPage(object sender, EventArgs e)
        {
            float NewValue = 0;

            // float.Parse uses the current culture, so the other separator is swapped in first,
            // e.g. "12.5" becomes "12,5" under a comma culture.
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
                NewValue = float.Parse(Alarm3OnValueBox.Text);
            }
            catch (Exception ex)
            {
                // An empty box leaves the page without changing the stored value.
                if (Alarm3OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                }
                else if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    // Focuses the box and selects its text so the user can type over it.
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }

                return;
            }
            
            ushort NewValueUS = 0;

            if (NewValue < 0)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }

                return;
            }

            // Together with the check above, this accepts only 0 to 50 inclusive, so the result
            // stays within 0 to 500 tenths.
            if (NewValue > 50)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm3OnValueBox.Focus();
                    Alarm3OnValueBox.CursorPosition = 0;
                    Alarm3OnValueBox.SelectionLength = Alarm3OnValueBox.Text?.Length ?? 0;
                }
                else
                {
                    await Navigation.PopAsync();
                }

                return;
            }

            // Converts back to tenths, e.g. 12.34 gives 123.4 and rounds to 123.
            NewValueUS = (ushort)Math.Round((NewValue * 10));

            // An unchanged value leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != NewValueUS)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = NewValueUS;

                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();

            return;
        }
    }
}
