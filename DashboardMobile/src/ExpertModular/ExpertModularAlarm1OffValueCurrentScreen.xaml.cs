/*
 * Shows the connected device's alarm 1 off value as a decimal number and writes an edited value
 * back to it. The constructor decodes the stored raw step value into a number over three piecewise
 * linear ranges and shows it in Alarm1OffValueBox. ReturnToPage reverses that mapping, checks the
 * 1 to 600 range, and stores the result only if it differs from the current value. Both methods
 * share the decoder and the culture captured in the constructor, so the constructor must run
 * before the handler.
 */
using Dashboard_Mobile.ExpertModular;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueCurrentScreen : ContentPage
    {
        
        /// <summary>
        /// Holds the decoder passed in; its UsedDevice is both read and written, so edits reach the
        /// caller's device object.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Set in the constructor and reused in ReturnToPage to pick the decimal separator.
        /// </summary>
        System.Globalization.CultureInfo info;
        public ExpertModularAlarm1OffValueCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // decoder
            float calcValue = 0;
            // Raw 0 to 989 maps in 0.1 steps from 1.0 to 99.9; for example, 0 gives (0 + 10) / 10
            // = 1.0.
            if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue < 990)
            {
                calcValue = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm1OffValue) + 10) / 10f);
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue < 1190)
            {
                // Raw 990 to 1189 maps in 0.5 steps; for example, 1000 gives (10 * 5 + 1000) / 10
                // = 105.
                calcValue = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm1OffValue - 990) * 5 + 1000) / 10f);
            }
            else if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue < 1590)
            {
                // Raw 1190 to 1589 maps in 1.0 steps; for example, 1589 gives (399 * 10 + 2000) /
                // 10 = 599.
                calcValue = (float)(((UsedDecoder.UsedDevice.DataDump_Alarm1OffValue - 1190) * 10 + 2000) / 10f);
            }
            else
            {
                // Any raw value from 1590 upward shows as the maximum, 600.
                calcValue = 600;
            }
            Alarm1OffValueBox.Text = calcValue.ToString();
            //end

            info = System.Globalization.CultureInfo.CurrentCulture;

            // Whole numbers such as 600 get a trailing ",0" or ".0" in the culture's separator, so
            // the box always shows one decimal place.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if(!Alarm1OffValueBox.Text.Contains(","))
                    Alarm1OffValueBox.Text += ",0";
                    break;
                case ".":
                    if (!Alarm1OffValueBox.Text.Contains("."))
                        Alarm1OffValueBox.Text += ".0";
                    break;
            }
        }


        async void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            //decoding
            float calcValue = 0;
            // Lets the user type either separator: it is swapped for the current culture's one
            // before float.Parse, which reads the text in that culture.
            switch (info.NumberFormat.NumberDecimalSeparator)
            {
                case ",":
                    if (Alarm1OffValueBox.Text.Contains("."))
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(".", ",");
                    break;
                case ".":
                    if (Alarm1OffValueBox.Text.Contains(","))
                        Alarm1OffValueBox.Text = Alarm1OffValueBox.Text.Replace(",", ".");
                    break;
            }
            try
            {
                calcValue = float.Parse(Alarm1OffValueBox.Text);
            }
            catch (Exception ex)
            {

                // Clearing the box leaves the page without changing the device.
                if (Alarm1OffValueBox.Text == "")
                {
                    await Navigation.PopAsync();
                    return;

                }
                else if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    // "Change value" keeps the page open with the whole text selected for
                    // retyping; Cancel leaves without saving.
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                 
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                };

            }
            ushort temp = 0;
            if (calcValue < 1) {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                };
            }
            else if (calcValue < 100)
            {
                // Inverse of the first decode range; for example, 50.5 gives 505 - 10 = 495.
                temp = (ushort)Math.Round((calcValue * 10 - 10));
            }
            else if (calcValue < 200)
            {
                // For example, 150 gives (1500 - 1000) / 5 + 990 = 1090, which decodes back to
                // 150.
                temp = (ushort)Math.Round((((calcValue * 10 - 1000) / 5) + 990));
            }
            else if (calcValue <= 600)
            {
                // For example, 600 gives (6000 - 2000) / 10 + 1190 = 1590, the raw value that
                // decodes to 600.
                temp = (ushort)Math.Round((((calcValue * 10 - 2000) / 10) + 1190));
            }
            else
            {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel"))
                {
                    Alarm1OffValueBox.Focus();
                    Alarm1OffValueBox.CursorPosition = 0;
                    Alarm1OffValueBox.SelectionLength = Alarm1OffValueBox.Text?.Length ?? 0;
                    return;
                }
                else
                {
                    await Navigation.PopAsync();
                    return;
                };

            }
            //end
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue != temp)
            {
                // SetupChanged is set only when the raw value actually changes.
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = temp;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();

        }
    }
}
