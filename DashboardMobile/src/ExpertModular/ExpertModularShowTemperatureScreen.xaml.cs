/*
 * Lets the user choose Off or On for the device's show-temperature setting, which is held on the
 * decoder passed in. The constructor builds the two items, marks the current one and scrolls to
 * it. A tap on a different item moves the mark, writes its value to the device and sets
 * SetupChanged to 1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularShowTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int index = 0;
            string[] data = { "Off", "On" };
            bool visible = false;
            // The loop index is also the stored value, so item 0 is Off and item 1 is On; a stored
            // 1 marks On.
            for (short i = 0; i < 2; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_ShowTemperature == i)
                {
                    visible = true;
                    index = i;
                }
                else
                {
                    visible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(data[i], visible, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            // If the stored setting is neither 0 nor 1, no item is marked and index stays 0, so
            // the list centres on Off.
            listView.ScrollTo(dataRange.Items.ElementAt(index), ScrollToPosition.Center, false);

        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedItem = (e.Item as ValueAndVisible);

            // A tap on the value already stored changes nothing, so SetupChanged is raised only on
            // a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowTemperature != tappedItem.FunctionValue)
            {

                foreach (ValueAndVisible item in dataRange.Items)
                {
                    if (tappedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_ShowTemperature = tappedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
