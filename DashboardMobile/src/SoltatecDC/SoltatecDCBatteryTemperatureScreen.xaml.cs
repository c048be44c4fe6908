/*
 * Lets the user pick a battery temperature setting from the values 0 to 40 held on the decoder's
 * shared device. The constructor builds one row per value, flags the device's current value as
 * visible and centres the list on it. Tapping another row moves that flag and writes the new value
 * back to the same device object, marking its setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBatteryTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public SoltatecDCBatteryTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If the stored value is outside 0 to 40, no row is flagged and the list scrolls to
            // the first row, because SelectedItem stays 0.
            int SelectedItem = 0;
            for (short i = 0; i < 41; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_BatteryTemperature == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    SelectedItem = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }

            }
            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(SelectedItem), ScrollToPosition.Center, false);


        }
        //Button to return to home screen
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var Choice = e.Item as ValueAndVisible;
            // Tapping the already selected value does nothing, so SetupChanged is only raised on a
            // real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_BatteryTemperature != Choice.FunctionValue)
            {
                foreach (var thing in dataRange.Items)
                {
                    if (Choice.IntValue == thing.IntValue)
                    {
                        thing.isVisible = true;
                    }
                    else
                    {
                        thing.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_BatteryTemperature = Choice.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

        }


    }
}
