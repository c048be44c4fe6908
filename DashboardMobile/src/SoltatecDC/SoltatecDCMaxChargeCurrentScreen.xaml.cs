/*
 * Lets the user choose a maximum charge current for the device held by the shared decoder. The
 * constructor builds a list whose range depends on the device ID, flags the entry matching the
 * stored setting and scrolls to it. A tap moves the flag to the tapped row, writes that row's
 * stored index back to the device and sets SetupChanged to 1.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using System;
using System.Linq;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCMaxChargeCurrentScreen
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        public SoltatecDCMaxChargeCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored value matches no entry, so the scroll then targets the first
            // row.
            int Index = 0;
            // Each entry pairs a shown value with the stored index i: for 0x031C, indices 0..25
            // show 25..50, and for 0x031E, indices 0..15 show 15..30. For example, a stored 3 on
            // 0x031C flags the row showing 28.
            switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
            {
            	case 0x031C:
            {
                    for (short i = 0; i < 26; i++)
                    {
                        if (UsedDecoder.UsedDevice.DataDump_MaxChargeCurrent == i)
                        {
                            dataRange.Items.Add(new ValueAndVisible((short)(i + 25), true, (ushort)(i)));
                            Index = i;
                        }
                        else dataRange.Items.Add(new ValueAndVisible((short)(i + 25), false, (ushort)(i)));
                    }
                    break;
                }
            	case 0x031E:
                {
                    for (short i = 0; i < 16; i++)
                    {
                        if (UsedDecoder.UsedDevice.DataDump_MaxChargeCurrent == i)
                        {
                            dataRange.Items.Add(new ValueAndVisible((short)(i + 15), true, (ushort)(i)));
                            Index = i;
                        }
                        else dataRange.Items.Add(new ValueAndVisible((short)(i + 15), false, (ushort)(i)));
                    }
                    break;
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(Index), ScrollToPosition.MakeVisible, false);
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible ItemValue = e.Item as ValueAndVisible;
            // Tapping the row that is already selected changes nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_MaxChargeCurrent != ItemValue.FunctionValue)
            {
                // Rows are matched by their shown value, which is unique within the list, so
                // exactly one row stays flagged.
                foreach (var item in dataRange.Items)
                {
                    if (ItemValue.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else item.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_MaxChargeCurrent = ItemValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
