/*
 * Shows a picker for the bank 1 battery type. The constructor pairs four names with device codes,
 * marks the row whose code equals the device's current value and scrolls to it. Tapping a
 * different row moves the mark, writes that row's code back to the shared device object and sets
 * SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1TypeScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBank1TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If no code matches, this stays 0, so the list scrolls to the first row and no row is
            // marked.
            int currentSelect = 0;
            // This array and names are parallel, so index x pairs a code with a name; for example,
            // 3200 goes with "AGM".
            ushort[] Valuekeys = new ushort[] { 2000, 3000, 3200, 5000 };
            string[] names = new string[] { "Flooded", "Gel", "AGM", "LiFePO4" };

            bool tempIsVisible = false;
            for (short x = 0; x < 4; x++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1BatteryType == Valuekeys[x])
                {
                    tempIsVisible = true;
                    currentSelect = x;
                }
                else
                    tempIsVisible = false;
                dataRange.Items.Add(new ValueAndVisible(names[x], tempIsVisible, Valuekeys[x]));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(currentSelect), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible currentValue = e.Item as ValueAndVisible;
            // Tapping the type that is already set changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1BatteryType != currentValue.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Rows are matched by name, which works because the four names differ.
                    if (currentValue.StringValue == item.StringValue)
                        item.isVisible = true;
                    else
                        item.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1BatteryType = currentValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
