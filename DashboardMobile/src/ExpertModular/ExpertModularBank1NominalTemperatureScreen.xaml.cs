/*
 * Lets the user pick the bank 1 nominal temperature code from a scrollable list and writes the
 * choice to the device held by the shared decoder. The constructor builds the list, marks the
 * device's current code and scrolls to it. A tap moves the mark, stores the new code and sets the
 * device's change flag. The back handler pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1NominalTemperatureScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularBank1NominalTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0 when the device value is outside 0 to 0x46, so the list then scrolls to its
            // first entry.
            int VisiblePos = 0;

            // Builds 0x47 = 71 entries for codes 0 to 70, each given i - 20 as its first argument;
            // code 0 gives -20 and code 70 gives 50.
            for (short i = 0; i < 0x47; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Bank1NominalTemperature == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), true, (UInt16)i));
                    VisiblePos = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), false, (UInt16)i));
                }
            }

            listView.ItemsSource = dataRange.Items;

            // Centers the current code without animation when the page opens.
            listView.ScrollTo(dataRange.Items.ElementAt(VisiblePos), ScrollToPosition.Center, animated: false);
        }


        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var recievedItem = e.Item as ValueAndVisible;

            // Tapping the entry that is already selected changes nothing, so SetupChanged is left
            // as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1NominalTemperature != recievedItem.FunctionValue)
            {
                // Entries are matched by IntValue, so only the tapped entry stays visible.
                foreach (ValueAndVisible element in dataRange.Items)
                {
                    if (recievedItem.IntValue == element.IntValue)
                    {
                        element.isVisible = true;
                    }
                    else
                    {
                        element.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Bank1NominalTemperature = recievedItem.FunctionValue;
                // Set only after the new code is stored, marking the setup as changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
