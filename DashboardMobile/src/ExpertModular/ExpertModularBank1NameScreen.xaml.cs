/*
 * Shows 25 fixed bank labels, marks the one whose index equals the device's stored bank-1 value
 * and scrolls it to the center. Tapping a different row moves the mark to it, writes its index
 * into the shared device object and sets SetupChanged to 1. Tapping the already marked row changes
 * nothing.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularBank1NameScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularBank1NameScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int TempShowOffset = 0;
            // Array position is the stored code: 0 is "Bank 1" and 24 is "Other", so the loop
            // bound of 25 must match this length.
            string[] Range = {"Bank 1", "Bank 2", "Bank 3", "Main", "Aux.", "Aux. 1", "Aux. 2", "Primary", "Secondary", "Start", "Service", "Accessory", "House", "Port", "Starboard", "Power", "Gen. Start", "Bowthruster", "Radio", "Vehicle", "Trailer", "Drive", "Brake", "Solar", "Other"}; 
            bool AddisVisible = false;
            for (ushort i = 0; i < 25; i++)
            {
                // If no index matches the stored value, no row is marked and TempShowOffset stays
                // 0, so the list scrolls to the first row.
                if (UsedDecoder.UsedDevice.DataDump_Bank1Name == i)
                {

                    AddisVisible = true;
                    TempShowOffset = i;
                }
                else
                {
                    AddisVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(Range[i], AddisVisible, i));

            }

            listView.ItemsSource = dataRange.Items;

            listView.ScrollTo(dataRange.Items.ElementAt(TempShowOffset), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();


        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            ValueAndVisible NewSelectedItem = e.Item as ValueAndVisible;

            // Labels are unique, so matching rows by text below marks only the tapped row.
            if (HomeScreenDecoder.UsedDevice.DataDump_Bank1Name != NewSelectedItem.FunctionValue)
            {
                foreach (ValueAndVisible listitem in dataRange.Items)
                {

                    if (NewSelectedItem.StringValue == listitem.StringValue)
                    {
                        listitem.isVisible = true; ;
                    }
                    else
                    {
                        listitem.isVisible = false;
                    }

                }
                HomeScreenDecoder.UsedDevice.DataDump_Bank1Name = NewSelectedItem.FunctionValue;

                // SetupChanged is set only when the value really changed.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;

            }
        }
    }
}
