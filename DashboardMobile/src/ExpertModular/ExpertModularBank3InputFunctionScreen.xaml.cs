using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank3InputFunctionScreen : ContentPage
    {
        //We are using the QuickLink Encoder/Decoder class to decode all QuickLinks
        QuickLinkEncoderDecoder HomeScreenDecoder;

        //List of options shown in the list view
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        /// <summary>
        /// The decoder is kept so that a tap writes the choice back to the same device object the
        /// page was opened with.
        /// </summary>
        public ExpertModularBank3InputFunctionScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // The page draws its own header and back button, so the navigation bar is hidden.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            //Selection will default to Disable
            int temp = 0;

            //Define all Input Functions and its Description
            string[] InputFunctionNames =
            {
                "Disable",
                "Aux.Bat",
                "Main.Bat",
                "Midpoint",
                "Keyswitch",
                "Hour Count",
                "Backlight"
            };
            string[] InputFunctionDescriptions =
            {
                "Input is not used.\n",
                "Use input for monitoring an additional battery bank.\n",
                "Use input for measuring the voltage of the Main battery bank. This can be useful for systems with a long supply wire to the + B1 input. In order to avoid measurement errors due to voltage drops across the combined supply / sense wire, the voltage can also be measured independently via + B2 or + B3.\n",
                "Use input for midpoint or center voltage measurement in 24V and 48V systems. For more information on midpoint voltage measurement and setup, please consult the online manual.\n",
                "Use input to connect to an external key switch to turn off the CDU display. This can be used to mimic a turned off battery monitor when it is installed in the dashboard of an EV. The CDU display will still temporarily turn on when a button is pressed on the front panel. The active shunt keeps on operating in the back-ground.A voltage < 1V turns off the display and a voltage of > 1.5V turns it on.\n",
                "Use input to control hour counting (Total-and Maintenance hours). When the applied voltage is > 1.5V, hour counting will start. When the voltage is < 1V, hour counting will be paused again. This option can be used to accumulate the operating hours of the complete system, such as a forklift truck.\n",
                "Use input to enable or disable the display backlight of the CDU. When the applied voltage is > 1.5V, the backlight is enabled. When the voltage is < 1V, the backlight is disabled.\n",
            };
            //Assigned temp a value from 0 to 6
            //Assigned visible value for all list options
            //Only the one from list is assigned a value of true

            bool selected = false; //select all as false
            // The loop bound is the shorter of the two arrays, so an extra name or description
            // without a partner is never listed; the list index doubles as the function value
            // stored on the device.
            for (short i = 0; i < Math.Min(InputFunctionNames.GetLength(0), InputFunctionDescriptions.GetLength(0)); ++i) //Only go as many times as length of smallest array
            {
                // Exactly one row can match, since each index is compared once against the single
                // stored value.
                if (UsedDecoder.UsedDevice.DataDump_Bank3InputFunction == i) //Check the i value with the decoded value 
                {
                    selected = true; //if they are the same then it will be selected true
                    temp = i;
                }
                else
                {
                    selected = false; // if the value do not match it will remain false
                }
                dataRange.Items.Add(new ValueAndVisible(InputFunctionNames[i], selected, (ushort)i, InputFunctionDescriptions[i]));
            }

            //Show the list and scroll to the selected option
            listView.ItemsSource = dataRange.Items;
            // If the device value matches no index (for example 9), no row is checked and temp
            // stays 0, so the list scrolls to Disable.
            listView.ScrollTo(dataRange.Items.ElementAt(temp), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            // The popping task is not awaited; the handler returns before the page has left the
            // stack.
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            //Get the item selected from the listview
            ValueAndVisible SelectedItem = e.Item as ValueAndVisible;

            //Check if the function values are different
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank3InputFunction != SelectedItem.FunctionValue)
            {
                //See all items in list. Show the check mark on the selected one and hide it on all others.
                foreach (ValueAndVisible Items in dataRange.Items)
                {
                    // Rows are matched by display name rather than by reference, so two options
                    // sharing a name would both be checked.
                    if (SelectedItem.StringValue == Items.StringValue)
                    {
                        Items.isVisible = true;
                    }
                    else
                    {
                        // Every other row is cleared so that only one check mark shows after a
                        // change.
                        Items.isVisible = false;
                    }
                }

                //Record the selected event in the class
                HomeScreenDecoder.UsedDevice.DataDump_Bank3InputFunction = SelectedItem.FunctionValue;
                // Setting SetupChanged marks the device setup as changed; it is set only when the
                // tapped value differs, so tapping the current option writes nothing.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
