/*
 * Offers 71 choices for the device's alarm 2 off value as a scrollable list, marks the currently
 * stored choice and centres the list on it. Tapping a different entry moves the mark, writes that
 * entry's raw value back to the shared decoder's device and sets SetupChanged to 1. ReturnToPage
 * simply pops this page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm2OffValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm2OffValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // If the stored value lies outside 0 to 70, no item is marked and this stays 0, so the
            // list scrolls to the first entry.
            int selectedIndex = 0;
            for (short Counter = 0; Counter < 71; Counter++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OffValue == Counter)
                {
                    // The shown value is Counter minus 20, while Counter itself is passed as the
                    // raw setting; raw 25 appears as 5.
                    dataRange.Items.Add(new ValueAndVisible((short)(Counter - 20), true, (ushort)Counter));
                    selectedIndex = Counter;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(Counter - 20), false, (ushort)Counter));
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), 
                ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible Tapped = e.Item as ValueAndVisible;
            // Tapping the entry already chosen changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue != Tapped.FunctionValue)
            { 
                foreach (ValueAndVisible Item in dataRange.Items)
                {
                    // Each item's shown value is distinct, so only the tapped entry ends up
                    // marked.
                    if (Tapped.IntValue == Item.IntValue)
                    {
                        Item.isVisible = true;
                    }
                    else
                    {
                        Item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OffValue = Tapped.FunctionValue;
                // Records that the device setup has been modified.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
