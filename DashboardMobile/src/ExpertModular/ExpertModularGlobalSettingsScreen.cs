/*
 * Shows the device's global settings and routes each setting tap to its editor page, handing one
 * shared decoder object to every page it opens. The constructor binds the page content and lock
 * indicator to the decoder's device, so shown values come from that object. The four setting
 * handlers read the installer lock flag when tapped; if it is set, they open the lock/unlock page
 * instead of the editor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularGlobalSettingsScreen : ContentPage
    {
        /// <summary>
        /// Kept from the constructor and passed to each pushed page, so they all act on the same
        /// device.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularGlobalSettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // With the navigation bar hidden, going back depends on ReturnToPage popping this
            // page.
            NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Set after InitializeComponent, because the named elements exist only once the XAML
            // has loaded.
            GlobalPageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
        }

        private void ReturnToPage(object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void BacklightTimer_Tapped(object sender, System.EventArgs e)
        {
            // Checked on each tap rather than once, so a lock set or cleared after this page
            // opened still takes effect.
            if(!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularBacklightTimerScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }


        }

        private void BacklightAutoOn_Tapped(object sender, System.EventArgs e)
        {
            if(!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularBacklightAutoOnScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void AlarmContactPolarity_Tapped(object sender, System.EventArgs e)
        {
            if(!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarmContactPolarityScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void TemperatureUnits_Tapped(object sender, System.EventArgs e)
        {
            if(!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularTemperatureUnitsScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void OpenLockUnlockMenu(object sender, System.EventArgs e)
        {
            // Opens the lock/unlock page whether or not the lock is currently set.
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

    }
}
