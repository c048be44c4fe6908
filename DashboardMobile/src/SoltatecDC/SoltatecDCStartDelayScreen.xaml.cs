/*
 * Offers a fixed list of start-delay choices for the device held by the shared decoder, marks the
 * current one, and writes a tapped choice back to it. The constructor builds one row per delay,
 * marks the row matching DataDump_StartDelay and scrolls to it. Tapping a different value moves
 * the marker, stores the value and sets SetupChanged to 1.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCStartDelayScreen : ContentPage
    {
        private readonly QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public SoltatecDCStartDelayScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int SelectedLabel = 0;
            // The two arrays are parallel, so index i pairs a delay in seconds with its label,
            // e.g. 90 with "1 min. 30 sec."; the loop bound of 26 relies on both having 26
            // entries.
            ushort[] YourValue = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 40, 50, 60, 90, 120, 150, 180, 210, 240, 270, 300 };
            string[] Split = { "0 sec.", "1 sec.", "2 sec.", "3 sec.", "4 sec.", "5 sec.", "6 sec.", "7 sec.", "8 sec.", "9 sec.", "10 sec.", "15 sec.", "20 sec.", "25 sec.", "30 sec.", "40 sec.", "50 sec.", "1 min.", "1 min. 30 sec.", "2 min.", "2 min. 30 sec.", "3 min.", "3 min. 30 sec.", "4 min.", "4 min. 30 sec.", "5 min." };
            bool IsSelected = false;
            for (short i = 0; i < 26; i++)
            {                           
                if (UsedDecoder.UsedDevice.DataDump_StartDelay == YourValue[i])
                {
                    IsSelected = true;
                    // If no entry matches the stored delay, SelectedLabel stays 0 and no row is
                    // marked, so the list scrolls to the "0 sec." row.
                    SelectedLabel = i;
                }
                else { IsSelected = false; };
                dataRange.Items.Add(new ValueAndVisible(Split[i], IsSelected, YourValue[i]));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(SelectedLabel), ScrollToPosition.Center, animated: false);
        }
        void ReturnToPage(object sender, System.EventArgs e)
        {
                Navigation.PopAsync();
        }
        void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var itemValue = e.Item as ValueAndVisible;
            // Tapping the value already stored changes nothing, so SetupChanged is not raised.
            if (HomeScreenDecoder.UsedDevice.DataDump_StartDelay != itemValue.FunctionValue)
            {
                foreach (var setupItem in dataRange.Items)
                {
                    // Rows are matched by label, and each label is unique, so only the tapped row
                    // stays marked.
                    if (itemValue.StringValue == setupItem.StringValue) { setupItem.isVisible = true; } else { setupItem.isVisible = false; }
                }
                HomeScreenDecoder.UsedDevice.DataDump_StartDelay = itemValue.FunctionValue; HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }

}
