/*
 * Lists the three bank 3 temperature compensation choices, marks the one matching the device's
 * stored value, and writes a tapped choice back to the shared device object. The constructor
 * builds the items from the decoder's device. The tap handler later reads and updates that same
 * device and sets its SetupChanged flag.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank3BatteryTemperatureScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor so the tap handler can reach the same device object.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank3BatteryTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            // Stays 0 if the stored value is outside 0 to 2, so the list then scrolls to the first
            // item and no item is marked.
            int current = 0;

            String[] NameScreen = new String[] { "Low", "Normal", "High"};

            String[] NameInfo = new String[] { "Recommended for battery temperatures lower than 5°C", "Recommended for battery temperatures between 5°C and 30°C", "Recommended for battery temperatures higher than 30°C" };

            bool variable_isVisible = false;

            for (short index = 0; index < 3; index++)
            {
                // The loop index doubles as the stored value, so a stored 2 marks "High".
                if (UsedDecoder.UsedDevice.DataDump_Bank3TemperatureCompensation == index)
                {
                    variable_isVisible = true;
                    current = index;
                }
                else
                {
                    variable_isVisible = false;
                }

                dataRange.Items.Add(new ValueAndVisible (NameScreen[index], variable_isVisible, (ushort)index, NameInfo[index]));
            }

            listView.ItemsSource = dataRange.Items;
            // Centers the marked item without animation.
            listView.ScrollTo(dataRange.Items.ElementAt(current), ScrollToPosition.Center, false);


        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            ValueAndVisible THE_ITEM = e.Item as ValueAndVisible;
            // Tapping the option that is already stored changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3TemperatureCompensation == THE_ITEM.FunctionValue)
            {
                // is isSelected
            }
            else
            {
                foreach (ValueAndVisible i in dataRange.Items)
                {
                    // Matching by display text works because the three names differ.
                    if (THE_ITEM.StringValue == i.StringValue)
                    {
                        i.isVisible = true;
                    }
                    else
                    {
                        i.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank3TemperatureCompensation = THE_ITEM.FunctionValue;
                // Flags the device setup as modified, and is reached only when the value actually
                // changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
