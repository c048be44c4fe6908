/*
 * Shows an Off/On choice for the device's DataDump_ShowVoltage setting and writes the tapped
 * choice back to the device held by the decoder passed in. The constructor builds a two-entry
 * list, marks the entry matching the current value and scrolls it into view. Tapping a different
 * entry moves the mark, stores the new value and sets SetupChanged on the same device object.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularShowVoltageScreen : ContentPage
    {
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ExpertModularShowVoltageScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int selectedItemIndex = 0;
            string[] OnOff = { "Off", "On" };
            bool Visibility = false;
            // The loop index serves as both the OnOff label index and the stored value, so 0 is
            // "Off" and 1 is "On". If the current value is neither, no entry is marked and the
            // scroll falls back to the first.
            for (ushort index = 0; index < 2; index++)
            {
                if (UsedDecoder.UsedDevice.DataDump_ShowVoltage == index)
                {
                    Visibility = true;
                    selectedItemIndex = index;
                }
                else
                {
                    Visibility = false;
                }
                dataRange.Items.Add(new ValueAndVisible(OnOff[index], Visibility, index));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(selectedItemIndex), ScrollToPosition.MakeVisible, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible NewSelection = (e.Item as ValueAndVisible);
            // Tapping the entry that already matches the stored value changes nothing; the mark is
            // only moved on a real change.
            if (HomeScreenDecoder.UsedDevice.DataDump_ShowVoltage != NewSelection.FunctionValue)
            {
                foreach (ValueAndVisible DataValue in dataRange.Items)
                {
                    if (NewSelection.StringValue == DataValue.StringValue)
                    {
                        DataValue.isVisible = true;
                    }
                    else
                    {
                        DataValue.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_ShowVoltage = NewSelection.FunctionValue;
                // Setting SetupChanged to 1 records that the shared device setup was modified.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
