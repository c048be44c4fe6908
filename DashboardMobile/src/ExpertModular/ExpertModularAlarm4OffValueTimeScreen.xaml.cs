/*
 * Lists the alarm 4 off-times the device can store, marks and centers the one currently stored in
 * the decoder's device, and on tap writes the chosen value back. The list is built once in the
 * constructor, with the list index used as the device value. Taps then update both the row markers
 * and the device setting.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OffValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm4OffValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            int selectedIndex = 0;
            string tempString;
            bool isVisible = false;

            // Builds 198 entries (59 + 138 + 1), with i running from 0 to 197. Each i is also the
            // value stored on the device.
            for (short i = 0; i < (59 + 23 * 6) + 1; i++)
            {
                // If the stored value matches no index, no row is marked and selectedIndex stays
                // 0.
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OffValue == i)
                {
                    isVisible = true;
                    selectedIndex = i;
                }
                else
                {
                    isVisible = false;
                }
                if (i < 59)
                {
                    tempString = (i + 1).ToString() + " min.";
                }
                else
                {
                    // From i = 59 on, each step adds 10 minutes starting at one hour. For example,
                    // i = 66 gives an offset of 7, which yields "2 hour 10 min.", and i = 197
                    // gives "24 hour".
                    short tempTimeSecond = (short)(i - 59);
                    int tempTimeHours = 1 + (tempTimeSecond / 6);
                    tempTimeSecond = (short)((tempTimeSecond % 6) * 10);
                    tempString = tempTimeHours.ToString() + " hour";
                    if (tempTimeSecond != 0)
                    {
                        tempString += " " + tempTimeSecond.ToString() + " min.";
                    }
                }
                dataRange.Items.Add(new ValueAndVisible(tempString, isVisible, (ushort)i));
            }
            listView.ItemsSource = dataRange.Items;
            // Without animation, centers the stored value so it is visible when the page opens.
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), ScrollToPosition.Center, false);
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible currentData = e.Item as ValueAndVisible;
            // Tapping the row that is already selected changes nothing and leaves SetupChanged
            // untouched.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue != currentData.FunctionValue)
            {
                foreach (ValueAndVisible item in dataRange.Items)
                {
                    // Matching by label works because every generated string is distinct.
                    if (currentData.StringValue == item.StringValue)
                        item.isVisible = true;
                    else
                        item.isVisible = false;
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OffValue = currentData.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
