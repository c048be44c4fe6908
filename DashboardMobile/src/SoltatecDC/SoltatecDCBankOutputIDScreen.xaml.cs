/*
 * Shows three bank choices in a list and writes the tapped choice back into the device settings
 * held by the decoder passed in. The constructor builds one entry per bank, marks the one matching
 * the device's current output ID as visible, and scrolls to it. Tapping a different entry moves
 * the mark to that entry and stores its value in the device.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBankOutputIDScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler can reach the same device object the constructor read from.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public SoltatecDCBankOutputIDScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;


            // Defaults to 0, so if the stored ID is outside 0 to 2, no entry is marked and the
            // list centres on Bank 1.
            int selectedValue = 0;
            string[] fieldName = { "Bank 1", "Bank 2", "Bank 3" };

            bool indicatedAsFalse = false;

            for (ushort i = 0; i < 3; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_OutputID == i)
                {

                    indicatedAsFalse = true;
                    selectedValue = i;
                }
                else
                {
                    indicatedAsFalse = false;
                }

                // The loop index is the value each entry carries. For example, "Bank 2" carries 1.
                dataRange.Items.Add(new ValueAndVisible(fieldName[i], indicatedAsFalse, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;

            // ElementAt(selectedValue) finds the right entry because entries were added in index
            // order.
            listView.ScrollTo(dataRange.Items.ElementAt(selectedValue), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            ValueAndVisible data = e.Item as ValueAndVisible;
            // Tapping the bank that is already selected changes nothing, so SetupChanged is not
            // set.
            if (HomeScreenDecoder.UsedDevice.DataDump_OutputID != data.FunctionValue)
            {
                foreach (ValueAndVisible keyGroup in dataRange.Items)
                {
                    //If the tapped item is found in the list, indicate the data as visible.
                    if (data.StringValue == keyGroup.StringValue)
                    {
                        keyGroup.isVisible = true;
                    }
                    else//If the tapped item is not found in the list, indicate the data as invisible.
                    {
                        keyGroup.isVisible = false;
                    }
                }

                // The same tapped value goes into both the output ID and the output name, and then
                // SetupChanged is set to 1.
                HomeScreenDecoder.UsedDevice.DataDump_OutputID = data.FunctionValue;
                HomeScreenDecoder.UsedDevice.DataDump_OutputName = data.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
