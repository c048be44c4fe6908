/*
 * Shows the device's stored Alarm 2 on-value in an editable box and writes any change back to it.
 * The constructor decodes the raw value from the shared device object into a number with a decimal
 * separator. ReturnToPage parses the edited text and encodes it back into the raw range. If the
 * value changed, it stores it and flags the setup as changed, then pops the page. ReturnToPage
 * relies on info, which only the constructor sets.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OnValueCurrentScreen : ContentPage
    {
        /// <summary>
        /// Shared with the caller, so a value written to its UsedDevice is seen by the page that
        /// opened this one.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Captured once in the constructor and reused by ReturnToPage to normalise the decimal
        /// separator.
        /// </summary>
        CultureInfo info;

        public ExpertModularAlarm2OnValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            float ConvertedAlarm2OnValueValue = 0;

            // The raw value is piecewise: below 990 it steps by 0.1 from 1.0, so 0 gives 1.0 and
            // 989 gives 99.9. From 990 it steps by 0.5 from 100, and 1189 gives 199.5. From 1190
            // it steps by 1 from 200, and 1589 gives 599.
            if(UsedDecoder.UsedDevice.DataDump_Alarm2OnValue < 990)
            {
                ConvertedAlarm2OnValueValue = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm2OnValue + 10d) / 10d));
            }
            else if(UsedDecoder.UsedDevice.DataDump_Alarm2OnValue < 1190)
            {
                ConvertedAlarm2OnValueValue = (float)(((((UsedDecoder.UsedDevice.DataDump_Alarm2OnValue - 990d) * 5) + 1000) / 10d));
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm2OnValue < 1590)
            {
                ConvertedAlarm2OnValueValue = (float)(((((UsedDecoder.UsedDevice.DataDump_Alarm2OnValue - 1190d) * 10) + 2000) / 10d));
            }
            else
            {
                // 1590 and above all show 600, the value that 600 encodes back to.
                ConvertedAlarm2OnValueValue = 600;
            }

            Alarm2OnValueBox.Text = ConvertedAlarm2OnValueValue.ToString();

            info = System.Globalization.CultureInfo.CurrentCulture;

            // ToString drops the fraction of whole numbers, so 600 would show as "600"; appending
            // the culture's separator and a zero gives "600,0" or "600.0". Any other separator is
            // left as is.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text += ",0";
                    }
                    break;
                case ".":
                    if (!Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text += ".0";
                    }
                    break;
            }
        }

        async void ReturnToPage(System.Object sender, EventArgs e)
        {
            float NewValue = 0;

            // float.Parse uses the current culture, so the other mark is swapped in first; with a
            // comma culture "1.5" becomes "1,5".
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm2OnValueBox.Text.Contains("."))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm2OnValueBox.Text.Contains(","))
                    {
                        Alarm2OnValueBox.Text = Alarm2OnValueBox.Text.Replace(",", ".");
                    }
                    break;
            }

            try
            {
                NewValue = float.Parse(Alarm2OnValueBox.Text);
            }
            catch (Exception ex)
            {
                // An empty box closes the page and keeps the stored value.
                if (Alarm2OnValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }

                // DisplayAlert returns true for "Change value", which refocuses the box with its
                // whole text selected; Cancel closes without saving.
                if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                    return;
                }

                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = (Alarm2OnValueBox.Text == null) ? 0 : Alarm2OnValueBox.Text.Length;
                return;
            }

            ushort ActualAlarm2OnValue = 0;

            // Values below 1 are rejected, since raw 0 already decodes to 1.0.
            if (NewValue < 1)
            {
                if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                    return;
                }

                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = (Alarm2OnValueBox.Text == null) ? 0 : Alarm2OnValueBox.Text.Length;
                return;}
            else if (NewValue < 100)
            {
                // For example, 12.3 gives 123 - 10 = 113.
                ActualAlarm2OnValue = (ushort)Math.Round((double)((NewValue * 10) - 10));
            }
            else if (NewValue < 200)
            {
                // For example, 150 gives (1500 - 1000) / 5 + 990 = 1090; Math.Round snaps values
                // between half steps.
                ActualAlarm2OnValue = (ushort)Math.Round((double)(((NewValue * 10) - 1000) / 5 + 990));
            }
            else if (NewValue <= 600)
            {
                // For example, 600 gives (6000 - 2000) / 10 + 1190 = 1590.
                ActualAlarm2OnValue = (ushort)Math.Round((double)(((NewValue * 10) - 2000) / 10 + 1190));
            }
            else
            {
                if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                    return;
                }

                Alarm2OnValueBox.Focus();
                Alarm2OnValueBox.CursorPosition = 0;
                Alarm2OnValueBox.SelectionLength = (Alarm2OnValueBox.Text == null) ? 0 : Alarm2OnValueBox.Text.Length;
                return;
            }

            // SetupChanged is set only when the raw value differs, so confirming an unchanged
            // value leaves the flag alone.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != ActualAlarm2OnValue)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = ActualAlarm2OnValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

            await Navigation.PopAsync();
            return;
        }

    }
}
