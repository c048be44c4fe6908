/*
 * Shows the functions that can be chosen for the bank 2 input, each with a description, and lets
 * the user pick one with a tap. The constructor builds one list item per function from two
 * parallel arrays, using the array index as the function value. It marks the item that matches the
 * device's stored setting and scrolls it into view. The tap handler moves that mark and writes the
 * new value into the decoder's device object, which the caller passes in and shares. It also sets
 * that object's SetupChanged flag.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank2InputFunctionScreen : ContentPage
    {
        /// <summary>
        /// Items bound to listView; the tap handler flips their isVisible flags in place rather
        /// than rebuilding the list.
        /// </summary>
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ExpertModularBank2InputFunctionScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Index of the item to scroll to; it stays 0, the "Disable" entry, when the stored
            // setting matches no index.
            short shiftTo = 0;

            String[] itemTemplates = { "Disable", "Aux.Bat", "Main.Bat", "Midpoint","Keyswitch" , "Hour Count", "Backlight" };
            String[] itemValues = {
                "Input is not used.\n",
                "Use input for monitoring an additional battery bank.\n",
                "Use input for measuring the voltage of the Main battery bank. This can be useful for systems with a long supply wire to the + B1 input. In order to avoid measurement errors due to voltage drops across the combined supply / sense wire, the voltage can also be measured independently via + B2 or + B3.\n",
                "Use input for midpoint or center voltage measurement in 24V and 48V systems. For more information on midpoint voltage measurement and setup, please consult the online manual.\n",
                "Use input to connect to an external key switch to turn off the CDU display. This can be used to mimic a turned off battery monitor when it is installed in the dashboard of an EV. The CDU display will still temporarily turn on when a button is pressed on the front panel. The active shunt keeps on operating in the back-ground.A voltage < 1V turns off the display and a voltage of > 1.5V turns it on.\n",
                "Use input to control hour counting (Total-and Maintenance hours). When the applied voltage is > 1.5V, hour counting will start. When the voltage is < 1V, hour counting will be paused again. This option can be used to accumulate the operating hours of the complete system, such as a forklift truck.\n",
                "Use input to enable or disable the display backlight of the CDU. When the applied voltage is > 1.5V, the backlight is enabled. When the voltage is < 1V, the backlight is disabled.\n"
            };
            bool isVisible = false;
            // Bounding by the shorter array keeps both lookups in range; with seven entries each,
            // the function values run from 0 to 6, e.g. "Midpoint" is 3.
            for (short i = 0; i < Math.Min(itemTemplates.GetLength(0), itemValues.GetLength(0)); i++)
            {
                // A stored value of 3 marks only the Midpoint item as visible.
                if (UsedDecoder.UsedDevice.DataDump_Bank2InputFunction == i)
                {
                    isVisible = true; shiftTo = i;
                }
                else
                {
                    isVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(itemTemplates[i], isVisible, (ushort)i, itemValues[i]));
            }
            listView.ItemsSource = dataRange.Items;
            ValueAndVisible findItem = dataRange.Items.ElementAt<ValueAndVisible>(shiftTo);
            
            // Centers the current selection without animation so the page opens showing it.
            listView.ScrollTo(findItem, ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible v = e.Item as ValueAndVisible;
            // Tapping the already selected function changes nothing, so SetupChanged is not raised
            // again.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2InputFunction != v.FunctionValue)
            {
                foreach (ValueAndVisible tempItem in dataRange.Items)
                {
                    // Items are matched on StringValue, not on FunctionValue.
                    if (v.StringValue == tempItem.StringValue)
                    {
                        tempItem.isVisible = true;
                    }else
                    {
                        tempItem.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2InputFunction = v.FunctionValue;
                // Records on the shared device object that its setup now differs.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
