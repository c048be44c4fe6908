/*
 * Shows the four bank 1 maximum charge current options for the connected device model, marks the
 * one matching the stored setting, and writes a tapped choice back to the device state shared
 * through the decoder. The constructor builds the list and scrolls to the marked entry. The tap
 * handler updates which entry is marked, stores the new index and sets the setup-changed flag.
 * Back navigation only pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1ChargeCurrentScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can reach the same device state after construction.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

       public Soltatec2Bank1ChargeCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int ItemBankNumber = 0;
            string[] ItemListOutput = new string[] { };

            bool itemVisible = false;

            // Each model has its own four current labels; the list position, not the label text,
            // is what gets stored.
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
                case (ushort)SOLRODOR_ProductID.Soltatec2_10EA_Full:
                    ItemListOutput = new string[]
                    {
                        "5A",
                        "10A",
                        "20A",
                        "40A",
                    };
                    break;
                case (ushort)SOLRODOR_ProductID.Soltatec2_20EA_Full:
                    ItemListOutput = new string[]
                    {
                        "5A",
                        "20A",
                        "40A",
                        "60A",
                    };
                    break;
                case (ushort)SOLRODOR_ProductID.Soltatec2_10EA_NoAGM:
                    ItemListOutput = new string[]
                    {
                        "5A",
                        "10A",
                        "15A",
                        "20A",
                    };
                    break;
                case (ushort)SOLRODOR_ProductID.Soltatec2_20EA_NoAGM:
                    ItemListOutput = new string[]
                    {
                        "5A",
                        "10A",
                        "20A",
                        "30A",
                    };
                    break;
            }

            // The stored setting is an index from 0 to 3, so with value 2 on a 20EA Full device
            // the third entry, "40A", is marked; if no index matches, nothing is marked and the
            // scroll stays on the first entry.
            for (short i = 0; i < 4; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent == i)
                {
                    itemVisible = true;
                    ItemBankNumber = i;
                }
                else
                {
                    itemVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(ItemListOutput[i], itemVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;

            // Centres the marked entry without animation.
            listView.ScrollTo(dataRange.Items.ElementAt(ItemBankNumber), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var ChosenSetting = e.Item as ValueAndVisible;

            // Tapping the already selected entry changes nothing and does not set the flag.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent != ChosenSetting.FunctionValue)
            {
                foreach (var search in dataRange.Items)
                {
                    // Matches by label, which is unique within each model's list, so exactly one
                    // entry ends up marked.
                    if (ChosenSetting.StringValue == search.StringValue)
                    {
                        search.isVisible = true;
                    }
                    else
                    {
                        search.isVisible = false;
                    }
                }


                HomeScreenDecoder.UsedDevice.DataDump_Bank1MaxChargeCurrent = ChosenSetting.FunctionValue;
                HomeScreenDecoder.UsedDevice.DataDump_Bank1ExitCurrent = HomeScreenDecoder.UsedDevice.DataDump_Bank1ExitCurrent;
                // Signals that the setup now differs from what was read, after the new value is in
                // place.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
