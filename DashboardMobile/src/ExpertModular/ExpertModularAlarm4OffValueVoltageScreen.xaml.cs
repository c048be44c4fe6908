/*
 * Lets the user edit a device's alarm 4 off value as a voltage from 7 to 70, which the device
 * stores as a raw count of tenths above 7. The constructor converts the stored count to text in
 * the current culture's decimal format and keeps that culture in a shared field. ReturnToPage, the
 * page's return handler, normalises the separator, then parses and range-checks the entry. It
 * converts the entry back and writes it only when it differs, flagging the setup as changed before
 * leaving the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueVoltageScreen : ContentPage
    {

        /// <summary>
        /// Shared decoder whose UsedDevice holds the raw value read here and written back on
        /// return.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Culture captured in the constructor; ReturnToPage reads it, so it must be set before
        /// that handler runs.
        /// </summary>
        System.Globalization.CultureInfo info;

        public ExpertModularAlarm4OffValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);


            HomeScreenDecoder = UsedDecoder;

            float temp = 0;
            // The raw count is tenths of a volt above 7, so a stored 25 shows as 25*0.1+7 = 9.5.
            temp = (float)((float)UsedDecoder.UsedDevice.DataDump_Alarm4OffValue * 0.1 + 7);
            Alarm4OffValueBox.Text = temp.ToString();
            

            info = System.Globalization.CultureInfo.CurrentCulture;

            string Separator = info.NumberFormat.NumberDecimalSeparator;
            // Whole numbers such as 9 get the culture's separator and a zero appended, so the box
            // always shows a decimal place, e.g. "9.0".
            switch (Separator)
            {
                case ",":
                    {
                        if (Alarm4OffValueBox.Text.Contains(","))
                        {
                            return;
                        }
                        Alarm4OffValueBox.Text = Alarm4OffValueBox.Text + ",0";
                        break;
                    }
                case ".":
                    {
                        if (!Alarm4OffValueBox.Text.Contains("."))
                        {
                            Alarm4OffValueBox.Text = Alarm4OffValueBox.Text + ".0";
                        }
                        break;
                    }
            }

            

        }





        async void ReturnToPage(object sender, EventArgs e)
        {
            float temp = 0;

            // float.Parse below uses the current culture, so a separator typed the other way is
            // swapped for the culture's own before parsing.
            string Separator = info.NumberFormat.NumberDecimalSeparator;
            switch (Separator)
            {
                case ",":
                    {
                        //Check out what correct format is but now user is using ,
                        if (Alarm4OffValueBox.Text.Contains("."))
                        {
                            Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(".", ",");
                        }
                        break;
                    }
                case ".":
                    {
                        //Check out what correct format is but now user is using .

                        if (Alarm4OffValueBox.Text.Contains(","))
                        {
                            Alarm4OffValueBox.Text = Alarm4OffValueBox.Text.Replace(",", ".");
                        }
                        break;
                    }
            }

            try
            {
                temp = float.Parse(Alarm4OffValueBox.Text);
            }
            catch (Exception ee)
            {
                // An emptied box leaves the page without changing the stored value; any other
                // unparsable text gets the same prompt as an out-of-range number.
                if (Alarm4OffValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;
                }
                else
                {
                    {
                        if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                        {
                            await Navigation.PopAsync();
                        }

                        else
                        {
                            // Choosing "Change value" refocuses the box and selects its whole
                            // text, so the next typing replaces it.
                            Alarm4OffValueBox.Focus();
                            Alarm4OffValueBox.CursorPosition = 0;
                            Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text?.Length ?? 0;
                        }

                        return;
                    }
                }
            }

            Double Tempafterdecimal = 0;
            Tempafterdecimal = temp;

            ushort TempDataDump = 0;

            // The accepted range is 7 to 70 inclusive, which maps to raw counts 0 to 630.
            if (Tempafterdecimal < 7)
            {
                if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                }

                else
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text?.Length ?? 0;
                }
                return;
            }
            else if (Tempafterdecimal > 70)
            {

                if (!await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    await Navigation.PopAsync();
                }

                else
                {
                    Alarm4OffValueBox.Focus();
                    Alarm4OffValueBox.CursorPosition = 0;
                    Alarm4OffValueBox.SelectionLength = Alarm4OffValueBox.Text?.Length ?? 0;
                }
                return;
            }

            // Reverses the constructor's scaling with rounding, so 9.5 gives (9.5-7)*10 = 25.
            TempDataDump = (ushort)(Math.Round((temp - 7) * 10));


            // Writing only on a real change leaves SetupChanged untouched when the user returns
            // with the same value.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != TempDataDump)
            {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = TempDataDump;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();


        }

    }
}
