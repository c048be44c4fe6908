/*
 * A page for four device resets, each sent through the shared QuickLinkEncoderDecoder. Every tap
 * handler asks for confirmation, hides the page content behind a spinner, clears
 * UsedDevice.ResetCompleted, calls StartReset with a code from 0 to 3, then polls ResetCompleted
 * every 100 ms until it is nonzero. ResetCompleted is the only signal passed between page and
 * decoder: the page sets it to 0 and waits for some other code to change it. A value of 2 shows a
 * failure alert, and any other nonzero value ends quietly. The page content comes back in either
 * case.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularResetScreen : ContentPage
    {
        /// <summary>
        /// Set once by the constructor. Every handler reads and writes state through its
        /// UsedDevice.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularResetScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();

            // With the navigation bar hidden there is no system back button in the bar, so
            // ReturnToPage is what leaves the page.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;
        }

        void ReturnToPage(object sender, EventArgs e)
        {
            // Pops this page, returning to whichever page pushed it.
            Navigation.PopAsync();
        }

        /// <summary>
        /// Code 0 in StartReset selects the alarm reset.
        /// </summary>
        async void ResetAlarms_Tapped(object sender, EventArgs e)
        {
            var Result = await DisplayAlert("Confirm Reset", "Are you sure you want to reset all alarms?", "Reset", "Cancel");

            if (Result == true)
            {
                // Hiding the content also hides its controls, so no second reset can be started
                // while this one is waiting.
                ResetPageContent.IsVisible = false;
                ResetWaitWheel.IsRunning = true;
                ResetWaitWheel.IsEnabled = true;

                // Clearing this before StartReset matters: a 1 or 2 left over from an earlier
                // reset would end the wait loop at once and report that old outcome.
                HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                HomeScreenDecoder.StartReset(0);

                // Each Task.Delay await returns control to the UI thread, so the spinner keeps
                // animating. There is no timeout, so the loop ends only when ResetCompleted
                // becomes nonzero.
                while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                {
                    await Task.Delay(100);
                }

                // 1 means success and shows nothing, and 2 means failure. Any other nonzero value
                // falls to default and is treated like success. For example, a 2 shows the alert,
                // and the content returns only after OK is tapped.
                switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                {
                    case 1:
                        break;

                    case 2:
                        await DisplayAlert("Failed to reset Alarms", null, "OK");
                        break;
                    default:
                        break;
                }

                // Runs for every outcome and undoes the three changes made before the reset
                // started.
                ResetPageContent.IsVisible = true;
                ResetWaitWheel.IsRunning = false;
                ResetWaitWheel.IsEnabled = false;
            }
        }

        async void ResetMaintenanceHours_Tapped(object sender, EventArgs e)
        {
            var Result = await DisplayAlert("Confirm Reset", "Are you sure you want to reset the maintenance hour counter?", "Reset", "Cancel");

            if (Result == true)
            {
                ResetPageContent.IsVisible = false;
                ResetWaitWheel.IsRunning = true;
                ResetWaitWheel.IsEnabled = true;

                HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                // Same sequence as the alarm reset, with code 1 for the maintenance hour counter.
                HomeScreenDecoder.StartReset(1);

                while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                {
                    await Task.Delay(100);
                }

                switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                {
                    case 1:
                        break;

                    case 2:
                        await DisplayAlert("Failed to reset Maintenance Hours", null, "OK");
                        break;
                    default:
                        break;
                }

                ResetPageContent.IsVisible = true;
                ResetWaitWheel.IsRunning = false;
                ResetWaitWheel.IsEnabled = false;
            }
        }

        /// <summary>
        /// Unlike the first two handlers, this one reads the installer lock before doing anything
        /// else.
        /// </summary>
        async void ResetBattery_Tapped(object sender, EventArgs e)
        {
            // Battery reset is offered only when SOLRODOR_InstallerLock is 0; any other value shows the
            // lock message without asking for confirmation.
            if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
            {
                var Result = await DisplayAlert("Confirm Reset", "Are you sure you want to reset your current battery status and history data?", "Reset", "Cancel");

                if (Result == true)
                {
                    ResetPageContent.IsVisible = false;
                    ResetWaitWheel.IsRunning = true;
                    ResetWaitWheel.IsEnabled = true;

                    HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                    // Code 2 selects the battery status and history reset.
                    HomeScreenDecoder.StartReset(2);

                    while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                    {
                        await Task.Delay(100);
                    }

                    switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                    {
                        case 1:
                            break;

                        case 2:
                            await DisplayAlert("Failed to reset Battery settings", null, "OK");
                            break;
                        default:
                            break;
                    }

                    ResetPageContent.IsVisible = true;
                    ResetWaitWheel.IsRunning = false;
                    ResetWaitWheel.IsEnabled = false;
                }
            }
            else
            {
                // Shown for any nonzero lock value. Nothing is sent to the device, and
                // ResetCompleted is left untouched.
                await DisplayAlert("Installer Lock", "Installer lock is enabled, cannot reset battery data.", "OK");
            }
        }

        async void FactoryReset_Tapped(object sender, EventArgs e)
        {
            // Factory reset is gated on SOLRODOR_InstallerLock the same way as the battery reset, and
            // is checked before the confirmation dialog.
            if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
            {
                var Result = await DisplayAlert("Confirm Reset", "Are you sure you want to reset all setup, status and history data to factory default values?" + "\n" + "\n" + "Warning, this cannot be undone!", "Reset", "Cancel");

                if (Result == true)
                {
                    ResetPageContent.IsVisible = false;
                    ResetWaitWheel.IsRunning = true;
                    ResetWaitWheel.IsEnabled = true;

                    HomeScreenDecoder.UsedDevice.ResetCompleted = 0;
                    // Code 3 selects the factory reset.
                    HomeScreenDecoder.StartReset(3);

                    while (HomeScreenDecoder.UsedDevice.ResetCompleted == 0)
                    {
                        await Task.Delay(100);
                    }

                    switch (HomeScreenDecoder.UsedDevice.ResetCompleted)
                    {
                        case 1:
                            break;

                        case 2:
                            // The whole alert text is the title, and the message is null.
                            await DisplayAlert("Failed to complete Facotry Reset", null, "OK");
                            break;
                        default:
                            break;
                    }

                    ResetPageContent.IsVisible = true;
                    ResetWaitWheel.IsRunning = false;
                    ResetWaitWheel.IsEnabled = false;
                }
            }
            else
            {
                // As with the battery handler, a locked device gets only this message, and
                // StartReset is never called.
                await DisplayAlert("Installer Lock", "Installer lock is enabled, cannot do a factory reset", "OK");
            }
        }
    }
}
