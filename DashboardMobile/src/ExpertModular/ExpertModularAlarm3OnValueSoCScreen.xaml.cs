/*
 * Lets the user pick the Alarm 3 on-value, from 0 to 99, from a scrolling list. The constructor
 * builds one row per value, marks the device's current value as visible and centres the list on
 * it. Tapping a different row moves the mark and writes the new value back to the shared device
 * object.
 */
using Dashboard_Mobile;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueSoCScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange;

        public ExpertModularAlarm3OnValueSoCScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            dataRange = new ListOfValueAndVisible();
            int dataPoint = 0;

            // If the stored value lies outside 0–99, no row is marked and dataPoint stays 0, so
            // the list centres on the first row.
            for (short i = 0; i < 100; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm3OnValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible(i, true, (ushort) i));
                    dataPoint = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible(i, false, (ushort)i));
                }
            }

            listView.ItemsSource = dataRange.Items;
            // The values start at 0 and rise by one, so dataPoint is also the row's index; for
            // example, a value of 42 is row 42.
            listView.ScrollTo(dataRange.Items.ElementAt(dataPoint), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as ValueAndVisible;

            // Tapping the row that is already selected changes nothing, so SetupChanged is only
            // set when the value really differs.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != item.FunctionValue)
            {
                // Rows are matched by IntValue, which leaves exactly one row visible: the tapped
                // one.
                foreach(ValueAndVisible het in dataRange.Items)
                {
                    if(item.IntValue == het.IntValue)
                    {
                        het.isVisible = true;
                    }
                    else
                    {
                        het.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = item.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
