/*
 * Lets the user pick the alarm 1 off value from 71 rows, shown as -20 to 50 and stored as raw 0 to
 * 70 on the device held by the shared decoder. The constructor builds the rows, marks the current
 * value and scrolls to it. A tap on a different row moves the mark, writes the raw value back and
 * sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm1OffValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            int tempIndex = 0;

            // The shown value is the raw value minus 20, so raw 25 shows as 5. If the stored value
            // is outside 0..70, no row is marked and tempIndex stays 0, so the list opens at its
            // first row.
            for (short i = 0; i < 71; i++)
            {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OffValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), true, (ushort)i));
                    tempIndex = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), false, (ushort)i));
                }
            }

            listView.ItemsSource = dataRange.Items;
            // One row is added per raw value, so tempIndex is also the row's position in the list.
            listView.ScrollTo(dataRange.Items.ElementAt(tempIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible NewValue = e.Item as ValueAndVisible;

            // Tapping the row that is already selected changes nothing and leaves SetupChanged as
            // it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue != NewValue.FunctionValue)
            {
                foreach (var i in dataRange.Items)
                {
                    // IntValue is unique per row because every row uses the same offset of 20.
                    if (NewValue.IntValue == i.IntValue)
                    {
                        i.isVisible = true;
                    }
                    else
                    {
                        i.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffValue = NewValue.FunctionValue;

                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
