/*
 * Lets the user pick the bank 1 Peukert exponent from 51 values, 1.00 to 1.50 in steps of 0.01.
 * The constructor builds the list, flags the device's stored index as the visible entry and
 * centres it. A tap moves that flag to the tapped row, writes its index and float value to the
 * same device object, and sets SetupChanged.
 */
using System;
using System.Linq;

using Xamarin.Forms;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularBank1PeukertExponentScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularBank1PeukertExponentScreen (QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int indexValue = 0;
            for(short i = 0; i < 51; i++) {
                if(UsedDecoder.UsedDevice.DataDump_Bank1PeukertExponent == i) {
                    // Each row's float is 1 + i × 0.01 (i = 20 gives 1.20), and FunctionValue
                    // keeps the raw index i.
                    dataRange.Items.Add(new ValueAndVisible((float)(1 + (i * 0.01)), true, (ushort)i));
                    indexValue = i;
                }
                else {
                    dataRange.Items.Add(new ValueAndVisible((float)(1 + (i * 0.01)), false, (ushort)i));
                }
            }
            
            listView.ItemsSource = dataRange.Items;
            // If the stored index is outside 0–50, no row is flagged and the list scrolls to the
            // 1.00 row.
            listView.ScrollTo(dataRange.Items.ElementAt(indexValue), ScrollToPosition.Center, false);
		}

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible localStructData = e.Item as ValueAndVisible;
            // Tapping the already-stored value leaves everything unchanged.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1PeukertExponent != localStructData.FunctionValue)
            {
                foreach (ValueAndVisible localVar in dataRange.Items)
                {
                    // Every row's float is distinct, so only the tapped row stays flagged.
                    if (localStructData.FloatValue == localVar.FloatValue)
                    {
                        localVar.isVisible = true;
                    }
                    else
                    {
                        localVar.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank1PeukertExponent = localStructData.FunctionValue;
                HomeScreenDecoder.UsedDevice.DataDump_Float_BB1PeukertExponent = localStructData.FloatValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
