/*
 * Lets the user choose Off or On for the device's DataDump_ShowCurrent setting. The constructor
 * builds a two-row list from the device held by the passed decoder, marks the row whose value
 * matches the current setting as visible and scrolls it to the centre. Tapping a different row
 * moves that mark, writes the new value back to the same shared device and sets its SetupChanged
 * flag. The back handler pops the page.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowCurrentScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularShowCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // For Disply Show Current
            int SetupItemValueIndex = 0;
            string[] ValueString = { "Off", "On" };
            bool IsVisible = false;

            // Each row's index is also its setting value, so row 0 is Off and row 1 is On. A
            // stored value outside 0 to 1 marks no row, and the list scrolls to row 0.
            for (UInt16 counter = 0; counter < 2; counter++)
            {
                if (UsedDecoder.UsedDevice.DataDump_ShowCurrent == counter)
                {
                    IsVisible = true;
                    SetupItemValueIndex = counter;
                }
                else
                {
                    IsVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(ValueString[counter], IsVisible, counter));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(SetupItemValueIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        #region - Function
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;

            // Tapping the row that is already selected changes nothing, so SetupChanged is set
            // only on a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowCurrent != item.FunctionValue)
            {
                foreach (ValueAndVisible ItemValue in dataRange.Items)
                {
                    // Rows are matched by their label text rather than by FunctionValue.
                    if (item.StringValue == ItemValue.StringValue)
                    { ItemValue.isVisible = true; }
                    else { ItemValue.isVisible = false; }
                }

                HomeScreenDecoder.UsedDevice.DataDump_ShowCurrent = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
        #endregion
    }
}
