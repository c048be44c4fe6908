/*
 * Shows a page of three exit-current choices for bank 2 and lets the user pick one. The
 * constructor picks the three labels from the device ID and the bank 2 maximum charge current
 * setting. It then builds one list item per choice, marks the one matching the stored exit
 * current, and scrolls to it. A tap stores the chosen index on the device object and sets
 * SetupChanged, while the back handler only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2ExitCurrentScreen : ContentPage
    {
        /// <summary>
        /// Holds the device whose DataDump fields are read in the constructor and written back when
        /// an item is tapped.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Backs the list view, and each item's isVisible flag marks the currently selected exit
        /// current.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank2ExitCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Index of the item that matches the stored exit current; it stays 0 when the stored
            // value is not 0, 1 or 2, so the list then scrolls to the first item.
            short temp = 0;
            string[] line = new string[] { };
            bool cmdTemp;
            // The three labels depend on both the device ID and the bank 2 maximum charge current
            // setting, e.g. ID 0x220 with setting 3 gives "3A", "6A", "12A", while ID 0x219 with
            // setting 3 gives "1A", "2A", "4A".
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 0x218:
                    switch (UsedDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent)
                    {
                        case 0:
                            line = new string[] { "0.3A", "0.5A", "1A" };
                            break;
                        case 1:
                            line = new string[] { "0.5A", "1A", "2A" };
                            break;
                        case 2:
                            line = new string[] { "1A", "2A", "4A" };
                            break;
                        case 3:
                            line = new string[] { "2A", "4A", "8A" };
                            break;
                    }
                    break;

                case 0x220:
                    switch (UsedDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent)
                    {
                        case 0:
                            line = new string[] { "0.3A", "0.5A", "1A" };
                            break;
                        case 1:
                            line = new string[] { "1A", "2A", "4A" };
                            break;
                        case 2:
                            line = new string[] { "2A", "4A", "8A" };
                            break;
                        case 3:
                            line = new string[] { "3A", "6A", "12A" };
                            break;
                    }
                    break;

                case 0x219:
                    switch (UsedDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent)
                    {
                        case 0:
                            line = new string[] { "0.3A", "0.5A", "1A" };
                            break;
                        case 1:
                            line = new string[] { "0.5A", "1A", "2A" };
                            break;
                        case 2:
                            line = new string[] { "0.75A", "1.5A", "3A" };
                            break;
                        case 3:
                            line = new string[] { "1A", "2A", "4A" };
                            break;
                    }
                    break;

                case 0x221:
                    switch (UsedDecoder.UsedDevice.DataDump_Bank2MaxChargeCurrent)
                    {
                        case 0:
                            line = new string[] { "0.3A", "0.5A", "1A" };
                            break;
                        case 1:
                            line = new string[] { "0.5A", "1A", "2A" };
                            break;
                        case 2:
                            line = new string[] { "1A", "2A", "4A" };
                            break;
                        case 3:
                            line = new string[] { "1.5A", "3A", "6A" };
                            break;
                    }
                    break;
            }
            // Index i becomes the item's FunctionValue, the number stored on the device, e.g. a
            // stored exit current of 1 makes "2A" in the 0x220/setting 3 list visible and sets
            // temp to 1.
            for (short i = 0; i < 3; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank2ExitCurrent == i)
                {
                    cmdTemp = true;
                    temp = i;
                }
                else
                {
                    cmdTemp = false;
                }
                dataRange.Items.Add(new ValueAndVisible(line[i], cmdTemp, (UInt16)i));
            }
            listView.ItemsSource = dataRange.Items;
            // Centres the current choice without animation once the items are bound.
            listView.ScrollTo(dataRange.Items.ElementAt(temp), ScrollToPosition.Center, false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            // Changes are already written to the device object by the tap handler, so leaving
            // needs no extra save step.
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var SelectedItem = e.Item as ValueAndVisible;
            // Tapping the value already stored changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2ExitCurrent != SelectedItem.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Items are matched by label text, and the three labels in every list differ,
                    // so exactly one item ends up visible.
                    if (SelectedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2ExitCurrent = SelectedItem.FunctionValue;
                // Sets SetupChanged to 1 only after the new index has been written.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
