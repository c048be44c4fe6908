using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularHistoryScreen : ContentPage
    {
        //This is the decoder that contains both the current screen
        //Along with the device connected to it
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularHistoryScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            // The request is sent during construction, before the page appears and starts polling.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            //Set The Decoder
            HomeScreenDecoder = UsedDecoder;

            //The On appearing event
            Appearing += ExpertModularHistoryScreen_Appearing;

            //Ask for a history file
            HomeScreenDecoder.RequestHistoryDump();

            //Update the View's Binding Context
            HistoryPageContent.BindingContext = UsedDecoder.UsedDevice;
        }
        /// <summary>
        /// Appearing can fire again when the page returns to view, which hides the content and
        /// restarts the wait.
        /// </summary>
        private async void ExpertModularHistoryScreen_Appearing(object sender, System.EventArgs e)
        {
            //Setup the History Views
            HistoryPageContent.IsVisible = false;
            HistoryWaitWheel.IsRunning = true;
            HistoryWaitWheel.IsEnabled = true;

            int count = 0;
            // Polls every 100 ms and gives up once count passes 100, so the wait is roughly ten
            // seconds. Any nonzero ShowDataDump ends the loop, and if it is already nonzero the
            // content shows at once.
            while (HomeScreenDecoder.UsedDevice.ShowDataDump == 0)
            {
                //Wait For Something to happen
                await System.Threading.Tasks.Task.Delay(100);

                //If Take Too long
                count++;

                //if error
                if (count > 100)
                {
                    //Get back to default page
                    HomeScreenDecoder.UsedDevice.CurrentState = 4;
                    // The alert is awaited before popping, so the page only leaves after the user
                    // dismisses the message.
                    await DisplayAlert("Error retrieving History data.", null, "OK");
                    await Navigation.PopAsync();
                    return;
                }
            }

            //Show the history content
            HistoryPageContent.IsVisible = true;
            HistoryWaitWheel.IsRunning = false;
            HistoryWaitWheel.IsEnabled = false;
        }

        /// <summary>
        /// PopAsync is not awaited here.
        /// </summary>
        private void ReturnToPage(object sender, System.EventArgs e)
        {
            //Back to default state
            HomeScreenDecoder.UsedDevice.CurrentState = 4;

            //Remove the Current Page.
            Navigation.PopAsync();
        }
    }
}
