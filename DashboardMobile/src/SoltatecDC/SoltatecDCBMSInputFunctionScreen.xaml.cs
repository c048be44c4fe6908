/*
 * Shows a two-option picker for the device's BMS input polarity, marks the option that matches the
 * current device value, and scrolls to it. Tapping a different option moves the mark to it, writes
 * its value into the device data held by the decoder passed to the constructor, and sets
 * SetupChanged. The decoder is kept in a field so the tap handler can reach the same device
 * object.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBMSInputFunctionScreen : ContentPage
    {

        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public SoltatecDCBMSInputFunctionScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Stays 0, the first option, if the device value is neither 0 nor 1, so the scroll
            // below still has a target.
            int SelectedItemIndex = 0;
            string[] ValueName = { "Active Low", "Active High" };
            string[] CommentValue = { "A low signal (< 1V) at the BMS input will activate the charger", "A high signal (> 3V) at the BMS input will activate the charger" };

            bool VisibleValue = false;
            // The loop index is also the function value: 0 is Active Low and 1 is Active High.
            for (short i = 0; i < 2; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_BMSInputFunction == i)
                {
                    VisibleValue = true;
                    SelectedItemIndex = i;
                }
                else
                {
                    VisibleValue = false;
                }
                dataRange.Items.Add(new ValueAndVisible(ValueName[i], VisibleValue, (ushort) i, CommentValue[i]));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(SelectedItemIndex), ScrollToPosition.MakeVisible, false);
        }

        // Actions triggered when clicking on items
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible data = e.Item as ValueAndVisible;

            // Tapping the option that is already selected does nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_BMSInputFunction != data.FunctionValue)
            {
                foreach (ValueAndVisible ListData in dataRange.Items)
                {
                    // Options are matched by display text, so only the tapped option stays marked.
                    if (data.StringValue == ListData.StringValue)
                    {
                        ListData.isVisible = true;
                    }
                    else
                    {
                        ListData.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_BMSInputFunction = data.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }

        }
    }
}
