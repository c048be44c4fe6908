/*
 * Shows the device's temperature unit as a two-row pick list (°C, °F) and lets the user change it.
 * The constructor fills dataRange from the decoder's device and marks the row whose index equals
 * DataDump_TemperatureUnits. The tap handler moves that mark and writes the tapped row's index
 * back to the same device, so the choice applies on tap rather than on return.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularTemperatureUnitsScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularTemperatureUnitsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Index of the row to scroll to; it stays 0 when the stored unit is neither 0 nor 1,
            // so the list centres on °C with no row marked.
            int placeholder = 0;
            String[] DataSet = { "°C", "°F" };
            Boolean isVisiblePlaceholder = false;
            for (ushort i = 0; i < 2; i++)
            {
                if(UsedDecoder.UsedDevice.DataDump_TemperatureUnits == i)
                {
                    isVisiblePlaceholder = true;
                    placeholder = i;
                }
                else
                {
                    isVisiblePlaceholder = false;
                }
                this.dataRange.Items.Add(new ValueAndVisible(DataSet[i], isVisiblePlaceholder, i));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(placeholder), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible selectedItem = e.Item as ValueAndVisible;

            // Tapping the unit already selected does nothing, so SetupChanged is left as it was.
            if(HomeScreenDecoder.UsedDevice.DataDump_TemperatureUnits != selectedItem.FunctionValue)
            {
                foreach (ValueAndVisible item in this.dataRange.Items)
                {
                    // Rows are matched by display text, so the two DataSet strings must stay
                    // distinct.
                    if (selectedItem.StringValue == item.StringValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_TemperatureUnits = selectedItem.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
