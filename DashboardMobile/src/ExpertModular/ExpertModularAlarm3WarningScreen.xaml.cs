/*
 * Lets the user pick one of three settings for the DataDump_Alarm3Warning value of the device held
 * by the passed decoder. The constructor builds the option list and marks the current value.
 * Tapping a different option moves the mark, stores its value and sets SetupChanged. ReturnToPage
 * just pops the page.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace Dashboard_Mobile.ExpertModular {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3WarningScreen : global::Xamarin.Forms.ContentPage {
        private QuickLinkEncoderDecoder HomeScreenDecoder;
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        public ExpertModularAlarm3WarningScreen(QuickLinkEncoderDecoder UsedDecoder) {
            this.InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int selectedIndex = 0;
            string[] string_values = { "Off", "Visible", "Visible + Audible"};
            bool tempV = false;
            // Option index doubles as the stored value; e.g. a current value of 2 marks "Visible +
            // Audible" and sets selectedIndex to 2.
            for(short cnt = 0; cnt < 3; cnt++)
            {
                if(UsedDecoder.UsedDevice.DataDump_Alarm3Warning == cnt) { tempV = true; selectedIndex = cnt; }
                else { tempV = false; }
                dataRange.Items.Add(new ValueAndVisible(string_values[cnt], tempV, (ushort)cnt));
            }
            listView.ItemsSource = dataRange.Items;
            // A current value outside 0–2 leaves selectedIndex at 0, so the list centres on "Off"
            // with nothing marked.
            listView.ScrollTo(dataRange.Items.ElementAt(selectedIndex), Xamarin.Forms.ScrollToPosition.Center, false);
        }
        private void ReturnToPage(object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var valueAndVisibleData = e.Item as Dashboard_Mobile.ValueAndVisible;
            // Tapping the already-selected option changes nothing and leaves SetupChanged
            // untouched.
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm3Warning != valueAndVisibleData.FunctionValue)
            {
                foreach (ValueAndVisible TempItem in dataRange.Items)
                {
                    // Items are matched by display text.
                    if (valueAndVisibleData.StringValue == TempItem.StringValue) { TempItem.isVisible = true; }
                    else { TempItem.isVisible = false; }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm3Warning = valueAndVisibleData.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
