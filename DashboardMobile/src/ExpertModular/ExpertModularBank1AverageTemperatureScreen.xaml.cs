/*
 * Lets the user pick the bank 1 average temperature setting from a scrolling list and writes the
 * choice back to the device object it shares with the calling screen. The constructor fills the
 * list, marks the current setting and scrolls to it. A tap moves the visible flag to the tapped
 * entry, stores its value on the device and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1AverageTemperatureScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularBank1AverageTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int oldPosition = 0;
            // Builds 71 entries for stored values 0 to 70. Each is shown offset by 20, so stored 0
            // lists as -20 and 70 as 50. Only the entry equal to the device's current value is
            // flagged visible.
            for (short Item_count = 0; Item_count <= 70; Item_count++)
            {
                if(UsedDecoder.UsedDevice.DataDump_Bank1AverageTemperature == Item_count) {
                    dataRange.Items.Add(new ValueAndVisible((short)(Item_count - (short)20), true, (ushort)Item_count));
                    oldPosition = Item_count;
                } else {
                    dataRange.Items.Add(new ValueAndVisible((short)(Item_count - (short)20), false, (ushort)Item_count));
                }
            }
            listView.ItemsSource = dataRange.Items;
            // If the stored value is outside 0 to 70, no entry matches, oldPosition stays 0 and
            // the list scrolls to the first entry.
            listView.ScrollTo(dataRange.Items.ElementAt(oldPosition), ScrollToPosition.Center, false);
            
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            ValueAndVisible SelectedSetupItem = e.Item as ValueAndVisible;
            // Tapping the entry that is already selected changes nothing and leaves SetupChanged
            // as it was.
            if(HomeScreenDecoder.UsedDevice.DataDump_Bank1AverageTemperature != SelectedSetupItem.FunctionValue) {
                foreach (ValueAndVisible Item in dataRange.Items)
                {
                    if(SelectedSetupItem.IntValue == Item.IntValue) {
                        Item.isVisible = true;
                    }
                    else {
                        Item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1AverageTemperature = SelectedSetupItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            } 
        }
    }
}
