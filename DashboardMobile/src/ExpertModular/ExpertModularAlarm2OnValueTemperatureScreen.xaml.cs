/*
 * Shows a scrollable list of 71 temperature choices for the device's alarm 2 on value and marks
 * the one currently stored. Tapping a different choice writes it back to the device held by the
 * shared decoder. The constructor builds the list from the stored raw value and centres it on that
 * entry.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]	
    public partial class ExpertModularAlarm2OnValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm2OnValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int x = 0;
            // Raw values 0 to 70 are shown as temperatures −20 to 50; for example, raw 35 is shown
            // as 15.
            for (short i = 0; i < 71; i++)
            {                
                if (UsedDecoder.UsedDevice.DataDump_Alarm2OnValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), true, (ushort)i));
                    // If the stored value is outside 0 to 70, x stays 0 and the list scrolls to
                    // the first entry.
                    x = i;
                }
                else
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), false, (ushort)i));

            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(x), ScrollToPosition.Center, false);

        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible itemSelected;            
            itemSelected = e.Item as ValueAndVisible;
            // Tapping the value that is already stored changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue != itemSelected.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Displayed values are distinct, so exactly the tapped entry stays marked.
                    if (itemSelected.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else
                        item.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm2OnValue = itemSelected.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }

    }
}
