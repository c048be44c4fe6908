/*
 * Shows the four battery types for bank 3 as a list, flags the entry whose value equals the
 * device's stored bank 3 type and centres the list on it. Tapping a different entry moves the flag
 * to that entry, writes its value back to the device held by the shared decoder and sets the
 * device's SetupChanged to 1. The back handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3TypeScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank3TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);


            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the stored type matches none of the values, so the list then scrolls to
            // the first entry, "AGM".
            int x = 0;
            ushort[] BatteryTypeValues = new ushort[] { 0, 1, 2, 3 };
            // Names are index-aligned with BatteryTypeValues, so a stored type of 2 shows as
            // "Flooded".
            string[] BatteryTypeNumbers = new string[] { "AGM", "Gel", "Flooded", "LiFePO4" };
            bool setVisible = false;
            for (short i = 0; i < 4; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank3BatteryType == BatteryTypeValues[i])
                {
                    setVisible = true;
                    x = i;
                }
                else
                {
                    setVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(BatteryTypeNumbers[i], setVisible, BatteryTypeValues[i]));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(x), ScrollToPosition.Center, false);
        }
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tempValueAndVisible = e.Item as ValueAndVisible;
            // Tapping the entry that is already stored changes nothing, so SetupChanged is not
            // raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3BatteryType != tempValueAndVisible.FunctionValue)
            {
                foreach (ValueAndVisible i in dataRange.Items)
                {
                    // Matching is by name, and the four names differ, so only the tapped entry
                    // keeps the flag.
                    if (tempValueAndVisible.StringValue == i.StringValue)
                    {
                        i.isVisible = true;
                    }
                    else
                    {
                        i.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank3BatteryType = tempValueAndVisible.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
