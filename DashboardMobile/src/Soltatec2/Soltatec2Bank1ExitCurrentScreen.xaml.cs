/*
 * Shows a selectable list of three exit-current options for bank 1 of the device held by the
 * passed decoder, and writes the user's choice back to that device. The constructor picks a label
 * table from the device ID and the stored max-charge-current code, builds one row per label, marks
 * the row matching the stored exit current and scrolls to it. Tapping a different row moves the
 * mark, stores the new index on the device and sets SetupChanged to 1. The page edits the shared
 * device object in place, so changes are seen by whoever holds the same decoder.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1ExitCurrentScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler writes into the same device object the constructor read from.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Rows bound to listView; the tap handler walks these same instances to move the mark.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public Soltatec2Bank1ExitCurrentScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;


            // Index of the row matching the stored exit current, used for scrolling; it stays 0 if
            // no row matches.
            int i = 0;
            bool isSelected = false;
            // Stays empty unless the device ID is one of the four cases below and the max-charge
            // code is 0 to 3.
            String[] Form = new String[0];
            // Each device ID maps the max-charge code to three labels, e.g. device 544 with code 2
            // gives "2A", "4A", "8A".
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case 536:
                    {
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 0)
                        {
                            Form = new string[] { "0.3A", "0.5A", "1A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 1)
                        {
                            Form = new string[] { "0.5A", "1A", "2A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 2)
                        {
                            Form = new string[] { "1A", "2A", "4A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 3)
                        {
                            Form = new string[] { "2A", "4A", "8A" };
                        }
                        break;
                    }
                case 544:
                    {
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 0)
                        {
                            Form = new string[] { "0.3A", "0.5A", "1A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 1)
                        {
                            Form = new string[] { "1A", "2A", "4A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 2)
                        {
                            Form = new string[] { "2A", "4A", "8A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 3)
                        {
                            Form = new string[] { "3A", "6A", "12A" };
                        }
                        break;
                    }
                case 537:
                    {
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 0)
                        {
                            Form = new string[] { "0.3A", "0.5A", "1A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 1)
                        {
                            Form = new string[] { "0.5A", "1A", "2A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 2)
                        {
                            Form = new string[] { "0.75A", "1.5A", "3A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 3)
                        {
                            Form = new string[] { "1A", "2A", "4A" };
                        }
                        break;
                    }
                case 545:
                    {
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 0)
                        {
                            Form = new string[] { "0.3A", "0.5A", "1A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 1)
                        {
                            Form = new string[] { "0.5A", "1A", "2A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 2)
                        {
                            Form = new string[] { "1A", "2A", "4A" };
                        }
                        if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == 3)
                        {
                            Form = new string[] { "1.5A", "3A", "6A" };
                        }
                        break;
                    }
                default: { break; }
            }
            // Reads Form[0] to Form[2], so it relies on a three-entry table having been chosen
            // above.
            for (short k = 0; k < 3; k++)
            {
                // Example: stored exit current 1 with the 544/code 2 table marks "4A" and sets i
                // to 1.
                if (UsedDecoder.UsedDevice.DataDump_Bank1ExitCurrent == (ushort)k)
                {
                    isSelected = true;
                    i = k;
                }
                else
                {
                    isSelected = false;
                }
                // The row's FunctionValue is its index k, which is the value later stored as the
                // exit current.
                dataRange.Items.Add(new ValueAndVisible(Form[k], isSelected, (ushort)k));


            }
            listView.ItemsSource = dataRange.Items;
            // Brings the marked row into view without animation.
            listView.ScrollTo(dataRange.Items.ElementAt(i), ScrollToPosition.MakeVisible, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            // Not awaited; the page is removed and control returns to the previous page.
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible changedSetup = e.Item as ValueAndVisible;
            // Tapping the row that is already stored changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1ExitCurrent != (ushort)changedSetup.FunctionValue)
            {
                foreach(ValueAndVisible setupValue in dataRange.Items)
                {
                    // Matches by label text; the labels within each table are distinct, so only
                    // the tapped row ends up marked.
                    if(changedSetup.StringValue == setupValue.StringValue)
                    {
                        setupValue.isVisible = true;
                    }
                    else
                    {
                        setupValue.isVisible = false;
                    }
                }
                // Stores the row index rather than the label, matching how the constructor
                // compares DataDump_Bank1ExitCurrent to k.
                HomeScreenDecoder.UsedDevice.DataDump_Bank1ExitCurrent = (ushort)changedSetup.FunctionValue;
                // Set together with the new value so the device records that its setup was edited.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
