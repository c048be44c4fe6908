/*
 * Serves as a menu page whose tap handlers each open one settings screen and hand it the
 * QuickLinkEncoderDecoder this page was built with. The constructor stores that decoder and binds
 * the page content and the lock indicator to its UsedDevice. Each option handler reads the
 * device's Bool_InstallerLock when tapped. When the flag is false it pushes that option's screen,
 * and otherwise it pushes the lock/unlock screen instead. The back handler pops this page off the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularDisplaySettingsScreen : ContentPage
    {
        #region Vars

        /// <summary>
        /// Set only in the constructor and passed on to every pushed screen, so all of them work on
        /// one decoder and its UsedDevice.
        /// </summary>
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        #endregion

        #region Setup

        public ExpertModularDisplaySettingsScreen(QuickLinkEncoderDecoder UsedDecoder)
        {
            // Must run before the binding lines below, because DisplaySettingsPageContent and
            // LockIndicator are created here and are null until then.
            InitializeComponent();

            // Hides the navigation bar for this page, so the bar's back button is not shown.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            HomeScreenDecoder = UsedDecoder;

            // Binding to UsedDevice rather than to the decoder makes binding paths on this content
            // resolve against the device's own properties.
            DisplaySettingsPageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
        }

        #endregion

        #region Page Navigation

        private void ReturnToPage(object sender, EventArgs e)
        {
            // Removes this page from the navigation stack, which returns to the page beneath it.
            Navigation.PopAsync();
        }

        #endregion

        #region Page Selection

        private void ShowVoltage_Tapped(object sender, EventArgs e)
        {
            // The flag is read on each tap and never cached, so a change to it takes effect on the
            // next tap.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowVoltageScreen(HomeScreenDecoder));
            }
            else
            {
                // While the device is locked, the unlock screen replaces the requested option.
                // Nothing records which option was tapped, so the user has to tap it again after
                // unlocking.
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowCurrent_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowCurrentScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowPower_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowPowerScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowAmpHours_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowAmpHoursScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowTimeRemaining_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowTimeRemainingScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowTemperature_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowTemperatureScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowBank2Voltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowBank2VoltageScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void ShowBank3Voltage_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularShowBank3VoltageScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// Follows the same gating pattern as the handlers above. A new option handler should
        /// repeat it so that its screen also stays behind the installer lock.
        /// </summary>
        private void AutoHide_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                Navigation.PushAsync(new ExpertModularAutoHideScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// Unlike the option handlers, this opens the lock/unlock screen whether or not
        /// Bool_InstallerLock is set.
        /// </summary>
        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        #endregion
    }
}
