/*
 * Shows a picker page for a device's time-remaining average filter setting, offering the four
 * values 0 to 3. The constructor builds one entry per value, marks only the entry matching the
 * device's current setting as visible, binds the list and scrolls to that entry. Tapping an entry
 * writes its value into the shared device object and flags the setup as changed. The back handler
 * just pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularSystemTimeAveragingFilterScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularSystemTimeAveragingFilterScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int index = 0;
            for (short i = 0; i < 4; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_TimeRemainingAverageFilter == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    // If the current setting lies outside 0 to 3, index stays 0, so the list
                    // scrolls to the first entry and no entry is marked.
                    index = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible GotValue = e.Item as ValueAndVisible;
            // Tapping the value that is already set does nothing, so SetupChanged is raised only
            // on a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_TimeRemainingAverageFilter != GotValue.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    if (GotValue.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_TimeRemainingAverageFilter = GotValue.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
