/*
 * Lets the user pick the device's alarm contact polarity. The constructor builds a two-entry list,
 * marks the entry matching the device's current value and scrolls to it. Tapping a different entry
 * moves the mark, writes the new value into the caller's device and flags the setup as changed.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System.Timers;
using System.Linq;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarmContactPolarityScreen : ContentPage
    {
        /// <summary>
        /// Kept so the tap handler writes into the same device object the caller passed in.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarmContactPolarityScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            int indexSelected = 0;
            string[] ContactPolarityValue = { "N/O", "N/C" };
            bool IndicatorEnabled = false;

            // The loop index is also the stored polarity code, so 0 is "N/O" and 1 is "N/C". If
            // the device holds neither value, no entry is marked and indexSelected stays 0, so the
            // list scrolls to "N/O".
            for (short count = 0; count < 2; count++)
            {
                if(UsedDecoder.UsedDevice.DataDump_AlarmContactPolarity == count)
                {
                    IndicatorEnabled = true;
                    indexSelected = count;
                }
                else
                {
                    IndicatorEnabled = false;
                }
                
                dataRange.Items.Add(new ValueAndVisible(ContactPolarityValue[count], IndicatorEnabled, (ushort)count));
            }

            listView.ItemsSource = dataRange.Items; // Set the listview back to list, so datatrigger is still working.

            listView.ScrollTo(dataRange.Items.ElementAt(indexSelected), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(System.Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible objectTapped = e.Item as ValueAndVisible;

            // Tapping the entry that is already selected changes nothing, so SetupChanged is not
            // raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_AlarmContactPolarity != objectTapped.FunctionValue)
            {
                foreach (ValueAndVisible data in dataRange.Items)
                {
                    // Matching by label works because the two labels differ.
                    if (objectTapped.StringValue == data.StringValue)
                    {
                        data.isVisible = true;
                    }
                    else
                    {
                        data.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_AlarmContactPolarity = objectTapped.FunctionValue;
                // Marks the device setup as modified after the new polarity is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
