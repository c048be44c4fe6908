using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank1BatteryTemperatureScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        /// <summary>
        /// Takes the decoder of the home screen; its UsedDevice holds the setting read and written
        /// here, so changes made on this page are seen by every page sharing that decoder.
        /// </summary>
        public Soltatec2Bank1BatteryTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            //Keeps track of the quick link decoder
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored level is outside 0 to 2, so the list then scrolls to "Low"
            // although no item is checked.
            int indexUsed = 0;
            //Add the values that will be available on the list of this screen
            string[] ListOfValue = { "Low", "Normal", "High" };
            // Each description must keep the same index as its value in ListOfValue, since the
            // index is the number stored in the device.
            string[] ListOfDescriptions = {
                "Recommended for battery temperatures lower than 5°C",
                "Recommended for battery temperatures between 5°C and 30°C",
                "Recommended for battery temperatures higher than 30°C" };
            bool ValueVisible = false;
            //Verifies the value being used by the setup, and make it visible
            for (short i = 0; i < 3; i++)
            {
                // Only one index can match, so at most one item gets the check mark.
                if (UsedDecoder.UsedDevice.DataDump_Bank1TemperatureCompensation == i)
                {
                    ValueVisible = true;
                    indexUsed = i;
                }
                else
                    ValueVisible = false;
                //Add the value to the list that will be displayed on the listview
                dataRange.Items.Add(new ValueAndVisible(ListOfValue[i], ValueVisible, (ushort)i, ListOfDescriptions[i]));
            }
            //Update the list on the listview
            listView.ItemsSource = dataRange.Items;
            //Move the listview to the currently used value
            listView.ScrollTo(dataRange.Items.ElementAt(indexUsed), ScrollToPosition.Center, false);
        }
        //Function that returns to the previous page
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        //Function that gets called when a item in listview is tapped, changes the current value being used on that value
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        /// <summary>
        /// Tapping the level already in use changes nothing and does not mark the setup as changed.
        /// </summary>
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            //Convert the button tapped to a Value that can be acessed
            ValueAndVisible ItemTapped = e.Item as ValueAndVisible;

            //Verify if the item tapped does not change the value being used, if not, changes every isVisiible value
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1TemperatureCompensation != ItemTapped.FunctionValue)
            {
                //Verify if the value being watched does not have the same value as the item tapped to select wich one will be visible
                foreach (ValueAndVisible items in dataRange.Items)
                {
                    // Items are matched by display text, so the three texts must stay distinct.
                    if (ItemTapped.StringValue == items.StringValue)
                        items.isVisible = true;
                    else
                        items.isVisible = false;
                }
                //Changes which value is being used
                HomeScreenDecoder.UsedDevice.DataDump_Bank1TemperatureCompensation = (ushort)ItemTapped.FunctionValue;
                //Indicates that the setup has changed
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
