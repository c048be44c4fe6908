using System;
using System.Linq;
using Xamarin.Forms;

namespace Dashboard_Mobile.ExpertModular {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1OffDelayScreen : global::Xamarin.Forms.ContentPage {
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
        
        public ExpertModularAlarm1OffDelayScreen(QuickLinkEncoderDecoder UsedDecoder) {
            this.InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            int indexMatch = 0;
            string[] options = new string[] {
                "0 sec.",
                "5 sec.",
                "10 sec.",
                "15 sec.",
                "30 sec.",
                "45 sec.",
                "1 min.",
                "1 min. 30 sec.",
                "2 min.",
                "2 min. 30 sec.",
                "3 min.",
                "3 min. 30 sec.",
                "4 min.",
                "4 min. 30 sec.",
                "5 min.",
                "6 min.",
                "7 min.",
                "8 min.",
                "9 min.",
                "10 min.",
                "15 min.",
                "20 min.",
                "25 min.",
                "30 min.",
                "40 min.",
                "50 min.",
                "1 hour"
            };
            bool doesMatch = false;
            for (short i = 0; i < 27; i ++) {
                if (UsedDecoder.UsedDevice.DataDump_Alarm1OffDelay == i) {
                    doesMatch = true;
                    indexMatch = i;
                } else {
                    doesMatch = false;
                }
                dataRange.Items.Add(new ValueAndVisible(options[i], doesMatch, (ushort) i));
            }
            listView.ItemsSource = dataRange.Items;
            listView.ScrollTo(dataRange.Items.ElementAt(indexMatch), ScrollToPosition.Center, false);
		}
		
        private void ReturnToPage(object sender, EventArgs e) {
            Navigation.PopAsync();
		}
        
        private void listView_ItemTapped(object sender, ItemTappedEventArgs e) {
            var functionSuperior = e.Item as ValueAndVisible;
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffDelay != functionSuperior.FunctionValue) {
                foreach (ValueAndVisible temp in dataRange.Items) {
                    if (functionSuperior.StringValue == temp.StringValue) {
                        temp.isVisible = true;
                    } else {
                        temp.isVisible = false;
                    }
                }
                HomeScreenDecoder.UsedDevice.DataDump_Alarm1OffDelay = functionSuperior.FunctionValue;
                HomeScreenDecoder.UsedDevice.SetupChanged = 1;
            }
        }
    }
}
