/*
 * Lets the user edit the Alarm 2 off value held on the decoder's device, which stores it as a
 * whole number of tenths. The constructor shows the value as a decimal in the current culture's
 * notation. The ReturnToPage handler parses the entry back, checks that it lies between 0 and 50,
 * stores it as tenths and pops the page. An unparsable or out-of-range entry offers a retry that
 * keeps the page open, or a cancel that leaves without saving.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OffValueMidpntScreen : ContentPage
    {
        /// <summary>
        /// The caller's decoder; the value is read from and written back to its UsedDevice.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /// <summary>
        /// Set in the constructor and read again by ReturnToPage, so its decimal separator governs
        /// both the display and the parsing on return.
        /// </summary>
        private CultureInfo info;

        public ExpertModularAlarm2OffValueMidpntScreen(QuickLinkEncoderDecoder UsedDecoder )
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // The stored value is in tenths, so a stored 123 shows as 12.3.
            float TempVar = (float)(HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue * 0.1);

            Alarm2OffValueBox.Text = TempVar.ToString();

            //translate entry according to decimal separator
            info = CultureInfo.CurrentCulture;
            // Whole numbers print without a separator, so one is appended to show a decimal place:
            // a stored 120 prints "12" and becomes "12,0" or "12.0". Cultures with any other
            // separator keep the printed text.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (!Alarm2OffValueBox.Text.Contains(","))
                    {
                        Alarm2OffValueBox.Text += ",0";
                    }
                    break;
                case ".":
                    if (!Alarm2OffValueBox.Text.Contains("."))
                    {
                        Alarm2OffValueBox.Text += ".0";
                    }
                    break;
                default:
                    break;
            }
        }


        private async void ReturnToPage(System.Object sender, EventArgs e)
        {
            float ParsedValue = 0;


            //translate entry according to decimal separator
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                // Either separator typed by the user is turned into the culture's own, so
                // float.Parse, which uses the current culture, reads "12.5" and "12,5" alike.
                case ",":
                    if (Alarm2OffValueBox.Text.Contains("."))
                    {
                        Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(".", ",");
                    }
                    break;
                case ".":
                    if (Alarm2OffValueBox.Text.Contains(","))
                    {
                        Alarm2OffValueBox.Text = Alarm2OffValueBox.Text.Replace(",", ".");
                    }
                    break;
                default:
                    break;
            }


            try
            {
                // Empty or non-numeric text throws here and is handled below without saving.
                ParsedValue = float.Parse(Alarm2OffValueBox.Text);
            }
            catch (Exception f)
            {
                //user exited page
                if (Alarm2OffValueBox.Text == "")
                {
                    // Empty text leaves at once, with no prompt and no save.
                    await Navigation.PopAsync();
                    return;
                }

                // "Change value" keeps the page open with the entry focused and fully selected for
                // retyping; "Cancel" pops the page and discards the entry.
                if(await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
                {
                    //set focus on entry
                    Alarm2OffValueBox.Focus();

                    //select all text in entry
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text == null ? 0 : Alarm2OffValueBox.Text.Length;

                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }

           

            ushort ParsedValue_u16 = 0;

            // The accepted range is 0 to 50 inclusive; a value past either bound gets the same
            // retry-or-leave prompt as a parse failure.
            if (ParsedValue < 0)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
                {
                    //set focus on entry
                    Alarm2OffValueBox.Focus();

                    //select all text in entry
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text == null ? 0 : Alarm2OffValueBox.Text.Length;

                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else if (ParsedValue > 50)
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel") == true)
                {
                    //set focus on entry
                    Alarm2OffValueBox.Focus();

                    //select all text in entry
                    Alarm2OffValueBox.CursorPosition = 0;
                    Alarm2OffValueBox.SelectionLength = Alarm2OffValueBox.Text == null ? 0 : Alarm2OffValueBox.Text.Length;

                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                }
            }
            else
            {
                // Converts back to tenths, and 50 gives 500, which fits a ushort. Math.Round
                // rounds halves to even by default, so 12.25 gives 122.5 and then 122, while 12.34
                // gives 123.
                ParsedValue_u16 = (ushort)Math.Round(ParsedValue * 10);

                // The device value and SetupChanged are written only when the value differs, so
                // re-entering the stored value leaves SetupChanged as it was.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue != ParsedValue_u16)
                {
                    HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = ParsedValue_u16;
                    HomeScreenDecoder.UsedDevice.SetupChanged = 1;
                }
            }


            // Reached only after a valid entry, whether or not it changed anything.
            await Navigation.PopAsync();
            return;
        }
    }
}
