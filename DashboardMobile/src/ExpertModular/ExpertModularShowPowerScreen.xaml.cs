/*
 * Lets the user pick Off or On for the device's ShowPower setting, held in the decoder passed in
 * by the caller. The constructor lists both options, marks the one matching the current value and
 * scrolls to it. Tapping a different option moves the mark, writes its value back to the device
 * and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowPowerScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularShowPowerScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            int index = 0;
            string[] StringList = {
                "Off", "On"
            };
            bool TestVisible = false;
            // The loop index is both the stored value and the label index, so a value of 1 marks
            // "On". A value other than 0 or 1 leaves nothing marked and scrolls to "Off".
            for (short i = 0; i < 2; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_ShowPower == i)
                {
                    TestVisible = true;
                    index = i;
                }
                else TestVisible = false;
                dataRange.Items.Add(new ValueAndVisible(StringList[i], TestVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(index), position: ScrollToPosition.Center, animated: false);
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var Item = (e.Item as ValueAndVisible);
            // Tapping the already marked option changes nothing, so SetupChanged is only set on a
            // real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowPower != Item.FunctionValue)
            {
                foreach (var Data in dataRange.Items)
                {
                    // Entries are matched by their label, not their value.
                    if (Item.StringValue == Data.StringValue) Data.isVisible = true;
                    else Data.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_ShowPower = Item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
