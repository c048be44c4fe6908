/*
 * Asks the user to confirm a factory reset, then starts it through the decoder it was given. While
 * the reset runs, a wait wheel replaces the page content and the code checks the device's
 * ResetCompleted value every 100 ms. A value of 1 closes the page. A value of 2 shows a failure
 * alert and brings the content back.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Soltatec2ResetScreen : ContentPage
    {
        QuickLinkEncoderDecoder HomeScreenDecoder;          // Local pointer to dicoder class

        /// <summary>
        /// The caller supplies the decoder, and this page uses its UsedDevice state to follow the
        /// reset.
        /// </summary>
        public Soltatec2ResetScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;
        }

        private void ReturnToPage(Object sender, EventArgs e)
        {
            this.Navigation.PopAsync();
        }

        private async void FactoryReset_Tapped(Object sender, EventArgs e)
        {
            bool ReallyExit = await DisplayAlert("Confirm Reset",
                                                 "Are you sure you want to reset all setup and status data to factory default values?\n\nWarning, this cannot be undone!",
                                                 "Reset", "Cancel");
            if (ReallyExit)
            {
                ResetPageContent.IsVisible = false;                    // Turn off normal screen content
                ResetWaitWheel.IsRunning = true;                       // Start up wait wheel
                ResetWaitWheel.IsEnabled = true;
                // Clearing this before StartReset keeps a nonzero value left from an earlier reset
                // from ending the wait loop at once.
                HomeScreenDecoder.UsedDevice.ResetCompleted = 0;       // Clear flag

                HomeScreenDecoder.StartReset(3);
                // There is no timeout, so the loop ends only when ResetCompleted becomes nonzero.
                while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                {
                    await Task.Delay(100);
                }

                switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                {
                    // Returning here skips restoring the content, because the page is being
                    // removed.
                    case 1: await Navigation.PopAsync();
                        return;
                    case 2: await DisplayAlert("Failed to complete Facotry Reset", null, "OK");
                        break;
                    // Any other nonzero value restores the page without telling the user anything.
                    default:
                        break;
                }

                ResetPageContent.IsVisible = true;                      // Turn on normal screen content
                ResetWaitWheel.IsRunning = false;                       // Turn off wait wheel
                ResetWaitWheel.IsEnabled = false;
            }
        }
    }
}
