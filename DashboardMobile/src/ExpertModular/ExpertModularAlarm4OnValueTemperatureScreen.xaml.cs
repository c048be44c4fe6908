/*
 * Shows a page listing 71 temperatures, -20 to 50, for the device's alarm 4 on-value. The stored
 * value's row is marked and scrolled into view. Tapping another row moves the mark, stores that
 * row's raw value on the shared device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm4OnValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;



                int SelectedNumber = 0;
            for (short number = 0; number < 71; number++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue == number)
                {
                    // The row shows number minus 20 but keeps the raw number as FunctionValue; for
                    // example, a stored 45 shows as 25.
                    dataRange.Items.Add(new ValueAndVisible((short)(number - 20), true, (UInt16)number));
                    SelectedNumber = number;
                }
                else {
                    dataRange.Items.Add(new ValueAndVisible((short)(number - 20), false, (UInt16)number));
                }
            }
            listView.ItemsSource = dataRange.Items;

            // Rows are added in order, so SelectedNumber is also the row's index. A stored value
            // outside 0 to 70 leaves it at 0, the first row.
            listView.ScrollTo(dataRange.Items.ElementAt(SelectedNumber),Xamarin.Forms.ScrollToPosition.Center,false);

        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            ValueAndVisible SelectedValue = e.Item as ValueAndVisible;

            int UsedValue = SelectedValue.FunctionValue;

            // Tapping the row that is already stored changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != UsedValue)
            {
                foreach (ValueAndVisible Diena in dataRange.Items)
                {
                    // Each shown value is unique, so exactly one row ends up marked.
                    if (SelectedValue.IntValue == Diena.IntValue) { Diena.isVisible = true; }
                    else { Diena.isVisible = false; }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = SelectedValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
