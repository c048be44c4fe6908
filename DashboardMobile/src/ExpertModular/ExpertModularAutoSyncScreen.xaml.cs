/*
 * Lets the user pick the device's auto-sync mode from two options, whose list positions 0 and 1
 * double as the mode values. The constructor marks the option matching the decoder's current
 * DataDump_AutoSyncMode and scrolls to it. Tapping a different option moves that mark, writes the
 * new value to the shared decoder's device and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAutoSyncScreen : ContentPage
    {
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ExpertModularAutoSyncScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            {
                // Add the data to items ranges
                int selectedrate = 0;
                // The index into this array is the mode value stored on the device, so the order
                // of the entries matters.
                String[] rateunit = new String[2] {"Standard", "Legacy" };
                bool found = false;

                for (short i = 0; i < 2; i++)
                {
                    if(UsedDecoder.UsedDevice.DataDump_AutoSyncMode == i)
                    {
                        found = true;
                        selectedrate = i;
                    }
                    else
                    {
                        // Resetting here gives each item only its own match; for example, mode 1
                        // yields Standard false and Legacy true.
                        found = false;
                    }
                    dataRange.Items.Add(new ValueAndVisible(rateunit[i], found, (ushort)i));
                }

                // set the source of the dialog to the generated list
                listView.ItemsSource = dataRange.Items;
                // If the stored mode is neither 0 nor 1, no item is marked and selectedrate stays
                // 0, so the list centres on Standard.
                listView.ScrollTo(dataRange.Items.ElementAt(selectedrate), position: ScrollToPosition.Center, animated: false);
            }
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible a = e.Item as ValueAndVisible;

            // Tapping the mode that is already active changes nothing and leaves SetupChanged as
            // it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_AutoSyncMode != a.FunctionValue)
            {
                // loop trough
                foreach (var elements in dataRange.Items)
                {
                    if (a.StringValue == elements.StringValue)
                    {
                        elements.isVisible = true;
                    }
                    else
                    {
                        elements.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_AutoSyncMode = a.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
