/*
 * Asks the user to confirm a factory reset, then starts it through the decoder passed in by the
 * calling page and waits for a result on that decoder's device. The page and the reset routine
 * share one value, UsedDevice.ResetCompleted: the page clears it and polls it until it turns
 * nonzero, then leaves the page or shows an error.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.SoltatecDC
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoltatecDCResetScreen : ContentPage
    {
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public SoltatecDCResetScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
        }

        void ReturnToPage(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        async void FactoryReset_Tapped(object sender, System.EventArgs e)
        {
            if (await DisplayAlert("Confirm Reset", "Are you sure you want to reset all setup and status data to factory default values?\n\nWarning, this cannot be undone!", "Reset", "Cancel"))
            {
                ResetPageContent.IsVisible = false;
                ResetWaitWheel.IsRunning = true;
                ResetWaitWheel.IsEnabled = true;

                // Cleared before starting, so the loop below waits for this reset's result and not
                // an earlier one.
                HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                HomeScreenDecoder.StartReset(3);
                // Awaiting a 100 ms delay on each pass keeps the UI thread free while waiting.
                while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                {
                    await Task.Delay(100);
                }
                // A value of 1 closes the page and 2 shows an alert; any other nonzero value falls
                // through and just shows the page again.
                switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                {
                    case 1:
                        await Navigation.PopAsync();
                        return;
                    case 2:
                        await DisplayAlert("Failed to complete Facotry Reset", null, "OK");
                        break;
                }
                ResetPageContent.IsVisible = true;
                ResetWaitWheel.IsRunning = false;
                ResetWaitWheel.IsEnabled = false;
            }
        }
    }
}
