/*
 * Lets the user pick the bank 1 float voltage from a list built for the device ID held by the
 * passed decoder. The constructor adds up to eleven setting indices and marks the stored one; a
 * tap moves the mark, writes the new index into the shared device object and raises SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    //XAML CLASS TO DESIGN THE PAGE
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1FloatVoltageScreen : ContentPage
    {
        /// <summary>
        /// The constructor reads this decoder's device to build the list, and the tap handler
        /// writes the chosen index back to it.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank1FloatVoltageScreen( QuickLinkEncoderDecoder UsedDecoder )	
		{	
            //INIT PAGE
			InitializeComponent();        
            NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

            /*****************************  SETUP PAGE ***************************/
            //FILL THE LIST
            int indexPosition = 0;
            bool TrueForBank;
            // Index n maps to a voltage: for IDs 536 and 544 it is 13.0 + 0.1n (n=4 gives 13.4),
            // and for 537 and 545 it is 26.0 + 0.2n (n=4 gives 26.8). Other IDs add no items.
            for (short n = 0; n < 11; n++)
            {   
                // If the stored index falls outside 0 to 10, no item is marked and indexPosition
                // stays 0.
                if ( UsedDecoder.UsedDevice.DataDump_Bank1FloatVoltage == n)
                    { TrueForBank = true; indexPosition = n; }
                else
                    { TrueForBank = false; }

                switch ( UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                    dataRange.Items.Add(new ValueAndVisible((float)(13.0 + (n*0.1)), TrueForBank, (UInt16)n));
                    break;

                    case 537:
                    case 545:
                    dataRange.Items.Add(new ValueAndVisible((float)(26.0 + (n*0.2)), TrueForBank, (UInt16)n));
                    break;

                    default:
                    continue;
                }
            }

			listView.ItemsSource = dataRange.Items;
            // Items are added in index order, so indexPosition is also the stored item's list
            // position.
            listView.ScrollTo(dataRange.Items.ElementAt(indexPosition), ScrollToPosition.Center, false);
        }

        
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible ItemTappedResult = e.Item as ValueAndVisible;

            // Tapping the already stored value changes nothing and leaves SetupChanged untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1FloatVoltage != ItemTappedResult.FunctionValue)
            {
                foreach (var temp in dataRange.Items)
                {
                    // Only the tapped item's marker is shown.
                    if (ItemTappedResult.FloatValue == temp.FloatValue) { temp.isVisible = true; }
                    else { temp.isVisible = false; }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank1FloatVoltage = ItemTappedResult.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
