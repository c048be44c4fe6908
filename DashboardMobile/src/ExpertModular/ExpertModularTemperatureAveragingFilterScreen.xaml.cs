/*
 * Lets the user pick a temperature averaging filter value of 0, 1 or 2 for the device held by the
 * given decoder. The constructor builds one list row per value, marks the row equal to the
 * device's current setting and centres it. Tapping a different row moves the mark, writes its
 * value to the device and flags the device setup as changed.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularTemperatureAveragingFilterScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularTemperatureAveragingFilterScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Row to centre; it stays 0 when the current setting is outside 0 to 2, so the first
            // row is shown and no row is marked.
            int some_number = 0;
            for (short i = 0; i < 3; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_TemperatureAveragingFilter == i) 
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort)i));
                    some_number = i;
                } 
                else
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(some_number), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible item = e.Item as ValueAndVisible;

            // Tapping the row already in effect does nothing, so SetupChanged is raised only by a
            // real change; for example, with the setting at 1, tapping row 2 marks only row 2 and
            // sets the value to 2.
            if (HomeScreenDecoder.UsedDevice.DataDump_TemperatureAveragingFilter != item.FunctionValue)
            {
                foreach (ValueAndVisible dataitem in dataRange.Items)
                {
                    if (item.IntValue == dataitem.IntValue)
                        dataitem.isVisible = true;
                    else
                        dataitem.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_TemperatureAveragingFilter = item.FunctionValue;
                // Records that the device setup was edited; this screen only ever sets the flag
                // and never clears it.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
