/*
 * Builds a scrollable list of 198 time labels for the device's alarm 4 on-value. It marks the
 * entry whose index equals the stored value and centers the list on it. Tapping a different entry
 * moves the mark to it, writes its index back into the shared device object and sets SetupChanged.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4OnValueTimeScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm4OnValueTimeScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // generate time 
            int visibleIndex = 0;
            string valueSetter;
            bool setVisible = false;
            for (short i = 0; i < 198; i++)
            {
                // If the stored value is outside 0–197, no entry is marked and visibleIndex stays
                // 0, so the list centers on the first item.
                if (UsedDecoder.UsedDevice.DataDump_Alarm4OnValue == i)
                {
                    setVisible = true;
                    visibleIndex = i;
                }
                else
                {
                    setVisible = false;
                }
                // The first 59 indexes are whole minutes: 0 gives "1 min." and 58 gives "59 min.".
                if (i < 59)
                {
                    valueSetter = (i + 1).ToString() + " min.";
                }
                else
                {
                    // From 59 on, each step adds 10 minutes: 59 gives "1 hour", 60 gives i2=1,
                    // j=1, "1 hour 10 min.", and 197 gives "24 hour".
                    int i2 = i - 59;
                    int j = (1 + i2 / 6);
                    i2 = (i2 % 6) * 10;
                    valueSetter = j.ToString() + " hour";
                    if (i2 != 0)
                    {
                        valueSetter = valueSetter + " " + i2.ToString() + " min.";
                    }
                }
                dataRange.Items.Add(new ValueAndVisible(valueSetter, setVisible, ((ushort)i)));
            }

            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(visibleIndex), position: ScrollToPosition.Center, animated: false);
        }
        void ReturnToPage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var ItemData = (e.Item as ValueAndVisible);
            // Tapping the entry that is already stored does nothing.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue != ItemData.FunctionValue)
            {
                foreach (var Value in dataRange.Items)
                {
                    // Every label is distinct, so matching by label marks only the tapped entry.
                    if (ItemData.StringValue == Value.StringValue)
                    {
                        Value.isVisible = true;
                    }
                    else
                    {
                        Value.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm4OnValue = ItemData.FunctionValue;
                // Marks the device setup as changed after the new value is stored.
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
