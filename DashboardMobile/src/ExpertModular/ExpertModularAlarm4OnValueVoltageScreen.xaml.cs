/*
 * Lets the user view and edit the Alarm4 on-value as a voltage, while the device stores it as a
 * raw ushort. The constructor converts the raw value to volts (raw * 0.1 + 7) and shows it using
 * the current culture's decimal separator. ReturnToPage parses the edited text and rejects values
 * outside 7 to 70 with an alert. It then converts the value back to raw, stores it and flags the
 * setup as changed if it differs, and pops the page. Both methods share the decoder, and
 * ReturnToPage relies on the culture captured in the constructor.
 */
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueVoltageScreen : ContentPage {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        private CultureInfo info;

        public ExpertModularAlarm4OnValueVoltageScreen(QuickLinkEncoderDecoder UsedDecoder) {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            float Alarm4OnValueSetPoint = 0;
            // For example, a raw value of 130 becomes 130 * 0.1 + 7 = 20 volts, which is shown as
            // "20".
            Alarm4OnValueSetPoint = (float)(UsedDecoder.UsedDevice.DataDump_Alarm4OnValue * 0.1 + 7.0);
            Alarm4OnValueBox.Text = Alarm4OnValueSetPoint.ToString();

            info = CultureInfo.CurrentCulture;
            string decimalSeparator = info.NumberFormat.NumberDecimalSeparator;
            // Whole numbers such as "20" get ",0" or ".0" appended so the box shows one decimal
            // place; any other separator leaves the text as it is.
            switch (decimalSeparator) {
                case ",":
                    if (!Alarm4OnValueBox.Text.Contains(","))
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text + ",0";
                    break;
                case ".":
                    if (!Alarm4OnValueBox.Text.Contains("."))
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text + ".0";
                    break;
            }
        }

        async void ReturnToPage(object sender, System.EventArgs e) {
            float Alarm4OnValueSetPoint = 0;
            // float.Parse uses the current culture, so the other separator symbol is swapped in
            // first; in a comma culture, "12.5" becomes "12,5".
            switch (info.NumberFormat.NumberDecimalSeparator) {
                case ",":
                    if (Alarm4OnValueBox.Text.Contains("."))
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(".", ",");
                    break;
                case ".":
                    if (Alarm4OnValueBox.Text.Contains(","))
                        Alarm4OnValueBox.Text = Alarm4OnValueBox.Text.Replace(",", ".");
                    break;
            }
            try {
                Alarm4OnValueSetPoint = float.Parse(Alarm4OnValueBox.Text);
            } catch (System.Exception f) {
                // Empty text leaves without saving. For any other unparseable text, the user can
                // choose "Change value" to reselect the whole text, or cancel to leave without
                // saving.
                if (Alarm4OnValueBox.Text == "")
                    await Navigation.PopAsync();
                else if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) {
                    Alarm4OnValueBox.Focus();
                    Alarm4OnValueBox.CursorPosition = 0;
                    Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text == null ? 0 : Alarm4OnValueBox.Text.Length;
                } else
                    await Navigation.PopAsync();
                return;
            }
            ushort ValueToSave = 0;
            // Values below 7, like those above 70, get the same alert and return without saving.
            if (Alarm4OnValueSetPoint < 7) {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) {
                    Alarm4OnValueBox.Focus();
                    Alarm4OnValueBox.CursorPosition = 0;
                    Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text == null ? 0 : Alarm4OnValueBox.Text.Length;
                } else
                    await Navigation.PopAsync();
                return;
            }
            if (Alarm4OnValueSetPoint > 70) {
                if (await DisplayAlert("Out of Range", null, "Change value", "Cancel")) {
                    Alarm4OnValueBox.Focus();
                    Alarm4OnValueBox.CursorPosition = 0;
                    Alarm4OnValueBox.SelectionLength = Alarm4OnValueBox.Text == null ? 0 : Alarm4OnValueBox.Text.Length;
                } else
                    await Navigation.PopAsync();
                return;
            }
            // This reverses the constructor's scaling, and rounding absorbs float error: 20.5
            // gives (20.5 - 7) * 10 = 135. The range 7 to 70 maps to 0 to 630.
            ValueToSave = (ushort)System.Math.Round((Alarm4OnValueSetPoint - 7) * 10);
            // Saving an unchanged value leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != ValueToSave) {
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = ValueToSave;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
            await Navigation.PopAsync();
        }
    }
}
