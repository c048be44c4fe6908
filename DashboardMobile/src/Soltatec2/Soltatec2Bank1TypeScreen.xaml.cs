/*
 * A bank-1 battery-type picker: the constructor lists four fixed types, marks the one matching the
 * device's current code and scrolls to it. A tap writes the chosen code back to the device and
 * flags the setup as changed. The decoder is kept in a field so the tap handler edits the same
 * device the constructor read.
 */
using Dashboard_Mobile.Soltatec2;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1TypeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder = null;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank1TypeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            #region Setup First Screen
            int Counter = 0;
            // Range of data
            ushort[] ValueRange = new ushort[] { 0x00, 0x01, 0x02, 0x03 };
            // Range of data
            string[] ValueStringRange = new string[] { "AGM", "Gel", "Flooded", "LiFePO4" };
            bool Value = false;
            for (short i = 0; i < ValueRange.Length; i++)
            {
                // If the device code matches no entry, nothing is marked and Counter stays 0, so
                // the list centres on "AGM". For example, a code of 0x02 marks "Flooded" and sets
                // Counter to 2.
                if (UsedDecoder.UsedDevice.DataDump_Bank1BatteryType == ValueRange[i])
                {
                    Value = true;
                    Counter = i;
                }
                else { Value = false; }
                dataRange.Items.Add(new ValueAndVisible(ValueStringRange[i], Value, ValueRange[i]));
            }
            listView.ItemsSource = dataRange.Items;
            // Counter always indexes an existing item, because all four entries are added before
            // this call.
            listView.ScrollTo(dataRange.Items.ElementAt(Counter), ScrollToPosition.Center, false);
            #endregion
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            // Choices are already written to the device on tap, so leaving the page needs no save
            // step.
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible ItemTappedValueAndVisible = e.Item as ValueAndVisible;
            // Tapping the type already selected changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1BatteryType != ItemTappedValueAndVisible.FunctionValue)
            {
                foreach (ValueAndVisible valueAndVisible in dataRange.Items)
                {
                    // The item is matched by display text, and the names are distinct, so exactly
                    // one item stays visible.
                    if (ItemTappedValueAndVisible.StringValue == valueAndVisible.StringValue)
                    {
                        valueAndVisible.isVisible = true;
                    }
                    else
                    {
                        valueAndVisible.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1BatteryType = ItemTappedValueAndVisible.FunctionValue;
                // Raised only after a real change of value.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
