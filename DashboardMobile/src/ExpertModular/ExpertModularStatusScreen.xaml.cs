/*
 * Shows a device status page that requests a status dump from the decoder and binds its content to
 * the decoder's device. Each time the page appears, it hides the content behind a spinner and
 * polls the device until ShowDataDump is nonzero. If no data arrives in time, it sets the device
 * state, shows an alert and leaves the page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularStatusScreen: ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        //constructor
        public ExpertModularStatusScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
            this.Appearing += ExpertModularStatusScreen_Appearing; 
            // The request is sent before the page appears, so the Appearing handler only has to
            // wait for its result.
            HomeScreenDecoder.RequestStatusDump(); 
            StatusPageContent.BindingContext = UsedDecoder.UsedDevice;
        } //constructor
        
        private async void ExpertModularStatusScreen_Appearing(object sender, EventArgs e)
        {
            StatusPageContent.IsVisible = false;
            StatusWaitWheel.IsRunning = true;
            StatusWaitWheel.IsEnabled = true;
            int count = 0;
            // The loop checks every 100 ms and gives up once count reaches 101, which is about ten
            // seconds.
            while (HomeScreenDecoder.UsedDevice.ShowDataDump == 0)
            {
                await Task.Delay(100);
                count++;
                if(count > 100)
                {
                    // This is the same state value that ReturnToPage sets when the user leaves the
                    // page normally.
                    HomeScreenDecoder.UsedDevice.CurrentState = 4;
                    await DisplayAlert("Error retrieving Status data", null, "OK");
                    await Navigation.PopAsync();
                    return;
                }
            }
            StatusPageContent.IsVisible = true;
            StatusWaitWheel.IsRunning = false;
            StatusWaitWheel.IsEnabled = false;
        } 

        private void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            HomeScreenDecoder.UsedDevice.CurrentState = 4;
            Navigation.PopAsync();
        }
    }
}
