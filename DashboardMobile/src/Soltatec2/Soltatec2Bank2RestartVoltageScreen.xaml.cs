/*
 * Shows the nine bank 2 restart voltage choices for the connected device and stores the one the
 * user taps. The constructor maps each index from 0 to 8 to a voltage that depends on the device
 * ID, marks the stored index as visible and scrolls to it. A tap moves that mark to the tapped
 * row, writes its index to the device and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2Bank2RestartVoltageScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public Soltatec2Bank2RestartVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // If the stored value matches no index, CurrentValue stays 0 and the list scrolls to
            // the first row.
            int CurrentValue = 0;
            Boolean Visibility = false;
            for (short i = 0; i < 9; i++)
            {
                if(UsedDecoder.UsedDevice.DataDump_Bank2RestartVoltage == i)
                {
                    Visibility = true;
                    CurrentValue = i;
                }
                else
                {
                    Visibility = false;
                }
                // Only these four IDs add rows. For example, index 3 gives 12.5 + 0.3 = 12.8 for
                // IDs 536 and 544, and 25 + 0.6 = 25.6 for IDs 537 and 545. Any other ID leaves
                // the list empty.
                switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
                {
                    case 536:
                    case 544:
                        dataRange.Items.Add(new ValueAndVisible((float)(12.5 + (i * 0.1)), Visibility, (ushort)i));
                        break;
                    case 537:
                    case 545:
                        dataRange.Items.Add(new ValueAndVisible((float)(25 + (i * 0.2)), Visibility, (ushort)i));
                        break;
                    default:
                        break;
                }
            }
            listView.ItemsSource = dataRange.Items;
            // ElementAt(CurrentValue) finds the stored row because rows are added in index order.
            listView.ScrollTo(dataRange.Items.ElementAt(CurrentValue), ScrollToPosition.MakeVisible, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tapped = e.Item as ValueAndVisible;

            // Tapping the row already stored changes nothing and leaves SetupChanged as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank2RestartVoltage != tapped.FunctionValue)
            {
                foreach (ValueAndVisible x in dataRange.Items)
                {
                    // Rows are compared by voltage, so only the tapped row stays marked.
                    if (tapped.FloatValue == x.FloatValue)
                    {
                        x.isVisible = true;
                    }
                    else
                    {
                        x.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank2RestartVoltage = tapped.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
