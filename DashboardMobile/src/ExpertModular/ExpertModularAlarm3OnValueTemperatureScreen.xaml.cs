/*
 * Lets the user pick the device's alarm 3 on-value from a scrolling list and writes the choice
 * back to the shared decoder's device. The constructor fills the list from the stored value, marks
 * the current entry and centres on it. Each tap on a different entry moves the mark, stores that
 * entry's raw value and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3OnValueTemperatureScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public ExpertModularAlarm3OnValueTemperatureScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            int curVal = 0;
            // Builds 71 entries, raw values 0 to 70, each paired with i - 20 (so -20 to 50). For
            // example, a stored value of 25 marks the entry holding 5. A stored value outside 0 to
            // 70 marks nothing and leaves curVal at 0.
            for(short i = 0; i < 71; i++)
            {
                if(UsedDecoder.UsedDevice.DataDump_Alarm3OnValue == i)
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), true, (ushort)i));
                    curVal = i;
                }
                else
                {
                    dataRange.Items.Add(new ValueAndVisible((short)(i - 20), false, (ushort)i));
                }
            }

            listView.ItemsSource = dataRange.Items;

            // ElementAt(curVal) finds the marked entry because each entry's list position equals
            // its raw value.
            listView.ScrollTo(dataRange.Items.ElementAt(curVal), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedRange = e.Item as ValueAndVisible;

            // A tap on the already-stored value does nothing; otherwise only the entry with the
            // tapped IntValue stays visible.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue != tappedRange.FunctionValue)
            { 
                foreach(ValueAndVisible item in dataRange.Items)
                {
                    if(tappedRange.IntValue == item.IntValue)
                    {
                        item.isVisible = true;
                    }
                    else
                    {
                        item.isVisible = false;
                    }
                }

                HomeScreenDecoder.UsedDevice.DataDump_Alarm3OnValue = tappedRange.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
