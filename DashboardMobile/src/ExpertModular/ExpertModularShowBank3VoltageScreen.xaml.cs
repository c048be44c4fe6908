/*
 * A page for choosing Off or On for the device's DataDump_ShowBank3Voltage setting. The
 * constructor builds a two-row list from the decoder's device. It marks the row matching the
 * current value as visible and scrolls to it. Tapping a different row moves the mark, writes that
 * row's value back to the device and sets SetupChanged to 1. The back handler pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowBank3VoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularShowBank3VoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int sendDecoder = 0;

            // Create items in list view
            string[] items = { "Off", "On" };

            Boolean isVisible = false;
            for (short i = 0; i < 2; i++)
            {
                // The loop index doubles as the stored value, so 0 maps to Off and 1 to On. If the
                // stored value is neither, no row is marked and sendDecoder stays 0.
                if (UsedDecoder.UsedDevice.DataDump_ShowBank3Voltage == i)
                {
                    isVisible = true;
                    sendDecoder = i;
                }
                else
                    isVisible = false;

                dataRange.Items.Add(new ValueAndVisible(items[i], isVisible, (ushort)i));
            }

            // Assign Label Source To List View
            listView.ItemsSource = dataRange.Items;
            // Scrolls to the marked row, or to the first row when none matched.
            listView.ScrollTo(dataRange.Items.ElementAt(sendDecoder), ScrollToPosition.MakeVisible, false);

        }

        private void ReturnToPage(Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var vab = e.Item as ValueAndVisible;

            // Tapping the value that is already selected does nothing, so SetupChanged is raised
            // only on an actual change.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowBank3Voltage != vab.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // Rows are matched by label text, which is unique across the two items.
                    if (vab.StringValue == item.StringValue)
                        item.isVisible = true;
                    else
                        item.isVisible = false;
                }

                HomeScreenDecoder.UsedDevice.DataDump_ShowBank3Voltage = vab.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }

}
