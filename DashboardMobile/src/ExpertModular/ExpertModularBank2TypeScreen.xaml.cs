/*
 * Shows a list of three battery types for bank 2 and marks the one whose code matches the device's
 * stored value. Tapping a different type moves the mark to it, writes its code back to the device
 * and sets SetupChanged. The constructor fills dataRange from two parallel arrays, and the tap
 * handler reads and updates that same list.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank2TypeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularBank2TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // If no code matches, selectedIndex stays 0, so the list scrolls to the first item and
            // no item is marked.
            int selectedIndex = 0;
            // reg and rangeStart are parallel: index ii pairs a label with its stored code, so
            // both must keep the same length because the loop is bounded by rangeStart.
            ushort[] reg = { 2000, 3000, 3200 };
            string[] rangeStart = { "Flooded", "Gel", "AGM" };
            bool foundValue = false;
            for (short ii = 0; ii < rangeStart.Length; ii++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2BatteryType == reg[ii])
                {
                    foundValue = true;
                    selectedIndex = ii;
                }
                else
                {
                    // Resetting the flag on every pass means only the matching item is marked.
                    foundValue = false;
                }
                dataRange.Items.Add(new ValueAndVisible(rangeStart[ii], foundValue, reg[ii]));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible selectedItem = e.Item as ValueAndVisible;
            // Tapping the type that is already stored changes nothing; otherwise the mark moves to
            // the tapped item, matched by its label.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2BatteryType != selectedItem.FunctionValue)
            {
                foreach (ValueAndVisible itmInDataRange in dataRange.Items)
                {
                    if (selectedItem.StringValue == itmInDataRange.StringValue)
                    {
                        itmInDataRange.isVisible = true;
                    }
                    else
                    {
                        itmInDataRange.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2BatteryType = selectedItem.FunctionValue;
                // Set only after the new code has been stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
