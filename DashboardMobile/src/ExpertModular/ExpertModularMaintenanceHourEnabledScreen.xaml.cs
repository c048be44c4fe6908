/*
 * Shows an Off/On picker for the device's maintenance hour count setting, marking the row that
 * matches the stored value and scrolling to it. Tapping a different row moves the mark to it,
 * writes that row's value into the device object held by the decoder and sets the device's
 * setup-changed flag. Tapping the current value changes nothing.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularMaintenanceHourEnabledScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularMaintenanceHourEnabledScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int arrayIndex = 0;

            string[] MessageString = { "Off", "On" };

            bool createVisible = false;

            // The row index is also the stored value: 0 is "Off" and 1 is "On". If the stored
            // value is neither, no row is marked and arrayIndex stays 0, so the list scrolls to
            // "Off".
            for (short i = 0; i < 2; ++i)
            {
                if (UsedDecoder.UsedDevice.DataDump_EnableMaintenaceHourCount == i)
                {
                    createVisible = true;
                    arrayIndex = i;
                }
                else
                {
                    createVisible = false;
                }

                dataRange.Items.Add(new ValueAndVisible(MessageString[i], createVisible, (ushort)i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(arrayIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible TappeditemData = e.Item as ValueAndVisible;

            if (HomeScreenDecoder.UsedDevice.DataDump_EnableMaintenaceHourCount != TappeditemData.FunctionValue)
            {
                foreach (var item in dataRange.Items)
                {
                    // The rows are matched by label rather than by value, so the two labels must
                    // stay distinct.
                    if (TappeditemData.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_EnableMaintenaceHourCount = (ushort)TappeditemData.FunctionValue;

                // This flag is only set when the value actually changes.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
