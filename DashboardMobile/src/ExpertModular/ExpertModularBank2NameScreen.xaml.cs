using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    /// <summary>
    /// EXPERT LCD - Used in editing the name of battery bank 2
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank2NameScreen : ContentPage
    {
        // The decoder of the hexidecimal and other telemetry data
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        // The list of data to be shown
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        // Constructor is used for any data, pages, time starting, etc.
        public ExpertModularBank2NameScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            // InitializeComponent must run first so that listView exists before ItemsSource and
            // ScrollTo use it.
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
         
            // Get the decoder
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the stored code is 25 or more, so the list then opens at the top with
            // no check mark shown.
            int itemScrollTo = 0;

            string[] batteryName = { "Bank 1", "Bank 2", "Bank 3", "Main", "Aux.", "Aux. 1", "Aux. 2", "Primary", "Secondary", "Start", "Service", "Accessory", "House", "Port", "Starboard", "Power", "Gen. Start", "Bowthruster", "Radio", "Vehicle", "Trailer", "Drive", "Brake", "Solar", "Other" };
            bool tempVisible = false;

            // The bound of 25 matches the length of batteryName; both must change together or
            // batteryName[list] throws. The loop index doubles as the stored name code.
            for (ushort list = 0; list < 25; list++)
            {
                // At most one entry gets the check mark, the one whose index equals the stored
                // name code.
                if (UsedDecoder.UsedDevice.DataDump_Bank2Name == list)
                {
                    tempVisible = true;
                    itemScrollTo = list;
                }
                else
                {
                    tempVisible = false;
                }

                // Add the data
                dataRange.Items.Add(new ValueAndVisible(batteryName[list], tempVisible, list));
            }

            // Set the item source
            listView.ItemsSource = dataRange.Items;

            // Scroll to the item
            listView.ScrollTo(dataRange.Items.ElementAt(itemScrollTo), ScrollToPosition.Center, false);
        }

        /// <summary>
        /// Used when using the back button
        /// </summary>
        private void ReturnToPage(object sender, EventArgs e)
        {
            // return to the previous page
            Navigation.PopAsync();
        }

        /// <summary>
        /// Used when the data on the LCD's is tapped
        /// </summary>
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped object is always a ValueAndVisible built in the constructor, so the cast
            // yields a usable item here.
            var localdata = e.Item as ValueAndVisible;

            // Only update data that it is not already set
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2Name != localdata.FunctionValue)
            {
                // Find the item and set it to visible
                foreach (var listValue in dataRange.Items)
                {
                    // Entries are matched by display text, so each name in batteryName must be
                    // unique or more than one check mark appears.
                    if (localdata.StringValue == listValue.StringValue)
                    {
                        // Show the check mark
                        listValue.isVisible = true;
                    }
                    else
                    {
                        // Remove the visible
                        listValue.isVisible = false;
                    }
                }

                // Update the Setup Status
                HomeScreenDecoder.UsedDevice.DataDump_Bank2Name = (ushort)localdata.FunctionValue;

                // Update the edit status for a packet request
                HomeScreenDecoder.UsedDevice.SetupChanged = (byte)(1);
            }
        }
    }
}
