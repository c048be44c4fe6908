/*
 * Shows the settings of the fourth alarm on the device held by the shared decoder, and sends each
 * tap to the page that edits that setting. The constructor binds the page to the device and sets
 * which rows are visible at once. It also hooks the Appearing event, so the visibility rule runs
 * again each time the page comes back into view. Every tap handler checks the device's installer
 * lock flag first: when the flag is set, the lock/unlock page opens instead of the editor. The
 * same decoder instance goes to every page this one pushes, so all of them read and change one
 * device object.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm4Screen : ContentPage
    {
        /// <summary>
        /// Decoder given by the caller. Its UsedDevice supplies the alarm type and the lock flag
        /// that every handler reads, and the same reference is handed to each page pushed from
        /// here.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;
        
        public ExpertModularAlarm4Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // Hides the default navigation bar, so the page has no built-in back button of its
            // own.
            NavigationPage.SetHasNavigationBar(this, false);
            HomeScreenDecoder = UsedDecoder;

            // Bindings in the page content resolve against the device object, not against this
            // page.
            Alarm4PageContent.BindingContext = UsedDecoder.UsedDevice;
            // The lock indicator gets the same device as its binding context, set on its own
            // rather than inherited from the content.
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;
            // Re-running the visibility rule on Appearing keeps the rows in step with
            // DataDump_Alarm4Type whenever the page is shown again after a pushed page is popped.
            Appearing += ExpertModularAlarm4Screen_Appearing;
            // The direct call makes the first layout match the current type before the page is
            // ever shown; the handler ignores both arguments, so placeholder objects are enough.
            ExpertModularAlarm4Screen_Appearing(new object(), new EventArgs());
        }

        /// <summary>
        /// This function Sets up the screen for viewing on wake
        /// </summary>
        private void ExpertModularAlarm4Screen_Appearing(object sender, EventArgs e)
        {
            // Type 0 hides all six value, delay, warning and contact rows, each a frame and label
            // pair. Any other value, including one above 13, shows them all. No type row is
            // changed here, so the type stays selectable in both cases.
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 0)
            {
                Alarm4OnValueFrame.IsVisible = false;
                Alarm4OnValueLabel.IsVisible = false;
                Alarm4OffValueFrame.IsVisible = false;
                Alarm4OffValueLabel.IsVisible = false;
                Alarm4OnDelayFrame.IsVisible = false;
                Alarm4OnDelayLabel.IsVisible = false;
                Alarm4OffDelayFrame.IsVisible = false;
                Alarm4OffDelayLabel.IsVisible = false;
                Alarm4WarningFrame.IsVisible = false;
                Alarm4WarningLabel.IsVisible = false;
                Alarm4ContactFrame.IsVisible = false;
                Alarm4ContactLabel.IsVisible = false;
            }
            else
            {
                Alarm4OnValueFrame.IsVisible = true;
                Alarm4OnValueLabel.IsVisible = true;
                Alarm4OffValueFrame.IsVisible = true;
                Alarm4OffValueLabel.IsVisible = true;
                Alarm4OnDelayFrame.IsVisible = true;
                Alarm4OnDelayLabel.IsVisible = true;
                Alarm4OffDelayFrame.IsVisible = true;
                Alarm4OffDelayLabel.IsVisible = true;
                Alarm4WarningFrame.IsVisible = true;
                Alarm4WarningLabel.IsVisible = true;
                Alarm4ContactFrame.IsVisible = true;
                Alarm4ContactLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// This function brings the user back to the main config page
        /// </summary>
        private void ReturnToPage(object sender, EventArgs e)
        {
            // PopAsync is not awaited, so the handler returns before the pop animation ends and
            // the page below comes back on top.
            Navigation.PopAsync();
        }

        private void Alarm4Type_Tapped(object sender, EventArgs e)
        {
            // While the installer lock is set, the type editor cannot be reached from here; the
            // user is sent to unlock first.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarm4TypeScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Alarm4OnValue_Tapped(object sender, EventArgs e)
        {
            // The lock is checked before the type, so a locked device always goes to the
            // lock/unlock page, whatever its alarm type.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                // The type number picks the editor. Types 1, 2 and 10 to 13 use the voltage page,
                // 3 the SoC page, 4 the time page, 5 and 6 the current page, 7 and 8 the
                // temperature page, and 9 the Midpnt page. For example, type 6 goes to the current
                // page. Type 0, or any value above 13, matches no branch, so the tap does nothing.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 1)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
                else if(HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 2)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 3)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueSoCScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 4)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueTimeScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 5)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueCurrentScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 6)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueCurrentScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 7)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueTemperatureScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 8)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueTemperatureScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 9)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueMidpntScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 10)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 11)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 12)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 13)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OnValueVoltageScreen(HomeScreenDecoder));
                }
            }
            else
            {
                // Locked path, the same as in every other guarded handler in this page.
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        private void Alarm4OffValue_Tapped(object sender, EventArgs e)
        {
            // Same lock-then-type order as Alarm4OnValue_Tapped. The checks are the same, so a
            // locked device never reaches the type branches.
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                // The type-to-editor mapping is the same as for the on value, using the Off pages.
                // Both chains must change together, or the on and off editors for one type would
                // measure different quantities. Types outside 1 to 13 push nothing.
                if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 1)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 2)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 3)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueSoCScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 4)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueTimeScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 5)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueCurrentScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 6)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueCurrentScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 7)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueTemperatureScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 8)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueTemperatureScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 9)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueMidpntScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 10)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 11)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 12)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
                else if (HomeScreenDecoder.UsedDevice.DataDump_Alarm4Type == 13)
                {
                    Navigation.PushAsync(new ExpertModularAlarm4OffValueVoltageScreen(HomeScreenDecoder));
                }
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// The on delay editor is the same for every alarm type; only the lock flag decides where
        /// the tap leads.
        /// </summary>
        private void Alarm4OnDelay_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarm4OnDelayScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// The off delay editor also ignores the alarm type and is gated only by the installer
        /// lock.
        /// </summary>
        private void Alarm4OffDelay_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarm4OffDelayScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// The warning editor opens for any alarm type when the device is unlocked, otherwise the
        /// lock/unlock page opens.
        /// </summary>
        private void Alarm4Warning_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarm4WarningScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// The contact editor follows the same lock-only gate as the delay and warning handlers.
        /// </summary>
        private void Alarm4Contact_Tapped(object sender, EventArgs e)
        {
            if (!HomeScreenDecoder.UsedDevice.Bool_InstallerLock)
            {
                Navigation.PushAsync(new ExpertModularAlarm4ContactScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        /// <summary>
        /// Opens the lock/unlock page without reading Bool_InstallerLock, so it is reachable
        /// whether the device is locked or not.
        /// </summary>
        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
