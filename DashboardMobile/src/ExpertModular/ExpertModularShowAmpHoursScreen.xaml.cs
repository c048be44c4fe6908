/*
 * Shows an Off/On picker for the device's DataDump_ShowAmpHours setting. The constructor builds
 * one row per option, marks the row matching the current value and scrolls to it. Tapping a
 * different row moves the mark, writes that row's value back to the device through the kept
 * decoder and sets SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowAmpHoursScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularShowAmpHoursScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int FoundCell = 0;
            string[] Items = { "Off", "On" };
            Boolean found = false;

            // Index i serves as both the array position and the stored value, so Off is 0 and On
            // is 1. If the current value is neither, no row is marked and FoundCell stays 0.
            for (short i = 0; i < 2; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_ShowAmpHours == i)
                {
                    found = true;
                    FoundCell = i;
                }
                else
                {
                    found = false;
                }
                dataRange.Items.Add(new ValueAndVisible(Items[i], found, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(FoundCell), ScrollToPosition.MakeVisible, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ValueAndVisible;
            // Tapping the already-selected row does nothing, so SetupChanged is not raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowAmpHours != item.FunctionValue)
            {
                foreach (ValueAndVisible pItem in dataRange.Items)
                {
                    // Rows are matched by label text, so only the tapped row stays marked.
                    if (item.StringValue == pItem.StringValue)
                    {
                        pItem.isVisible = true;
                    }
                    else
                    {
                        pItem.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_ShowAmpHours = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
