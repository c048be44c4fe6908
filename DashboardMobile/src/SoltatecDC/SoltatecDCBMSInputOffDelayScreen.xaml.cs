/*
 * Lets the user choose the BMS input off delay from a fixed list of 26 durations and stores the
 * choice on the decoder's device. The constructor pairs each number with its label, marks the
 * entry equal to the device's current value and scrolls to it. A tap moves the mark, writes the
 * new value and sets SetupChanged to 1; the back handler pops the page.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCBMSInputOffDelayScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();

        public SoltatecDCBMSInputOffDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
            // Stays 0 when the device value matches no table entry, so the list then opens at "0
            // sec." with nothing marked.
            int selectedSettingIndex = 0;
            // Numbers are seconds, as the paired labels show: 90 pairs with "1 min. 30 sec.". Both
            // arrays must stay in the same order and length 26.
            ushort[] nominalFunctionValue = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 60, 90, 120, 150, 180, 210, 240, 270, 300 };
            string[] nominalStringValue = { "0 sec.", "1 sec.", "2 sec.", "3 sec.", "4 sec.", "5 sec.", "6 sec.", "7 sec.", "8 sec.", "9 sec.", "10 sec.", "15 sec.", "20 sec.", "25 sec.", "30 sec.", "40 sec.", "50 sec.", "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min." };


            bool UsedisVisible = false;
            for (short n = 0; n < 26; n++)
            {
                if (UsedDecoder.UsedDevice.DataDump_BMSInputOffDelay == nominalFunctionValue[n])
                {
                    UsedisVisible = true;
                    selectedSettingIndex = n;
                }
                else
                {
                    UsedisVisible = false;
                }
                dataRange.Items.Add(new ValueAndVisible(nominalStringValue[n], UsedisVisible, nominalFunctionValue[n]));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(selectedSettingIndex), ScrollToPosition.Center, false);
        }

        private void ReturnToPage(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ValueAndVisible tappedSetting = e.Item as ValueAndVisible;
            // Tapping the already stored value changes nothing, so SetupChanged is left as it was.
            if (HomeScreenDecoder.UsedDevice.DataDump_BMSInputOffDelay != tappedSetting.FunctionValue)
            {
                foreach (ValueAndVisible valueAndVisibles in dataRange.Items)
                {
                    // Entries are matched by label, which is unique per entry, so exactly one
                    // becomes marked.
                    if (tappedSetting.StringValue == valueAndVisibles.StringValue)
                    {
                        valueAndVisibles.isVisible = true;
                    }
                    else
                    {
                        valueAndVisibles.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_BMSInputOffDelay = tappedSetting.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
