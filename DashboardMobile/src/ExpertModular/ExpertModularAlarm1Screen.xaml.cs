/*
 * A Xamarin.Forms page that shows the settings of one alarm for the device held by a shared
 * decoder, and sends each tapped setting to its own editor page. The constructor binds the page
 * content and the lock indicator to that device, then hooks the Appearing event and also runs its
 * handler once, so row visibility matches the alarm type from the start and again each time the
 * page comes back into view. Each setting tap first reads the device's installer lock flag; while
 * it is set, the lock/unlock page is pushed instead of the editor. The same decoder instance is
 * passed to every pushed page, so they all read and change the one device.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm1Screen : ContentPage
    {
        /// <summary>
        /// Kept so the handlers read UsedDevice at tap time rather than at construction time, and
        /// so it can be handed on to each page this one pushes.
        /// </summary>
        QuickLinkEncoderDecoder HomeScreenDecoder;

        public ExpertModularAlarm1Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            InitializeComponent();
            // With the navigation bar hidden there is no built-in back button; ReturnToPage pops
            // this page off the stack instead.
            NavigationPage.SetHasNavigationBar(this,false);
            
            HomeScreenDecoder = UsedDecoder;
            // Set after InitializeComponent because the named elements exist only once it has run;
            // bindings on these elements then resolve against device properties.
            Alarm1PageContent.BindingContext = UsedDecoder.UsedDevice;
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;

            // Calling the handler directly sets visibility right after construction, before the
            // page is first shown; it ignores both of its arguments, so placeholder objects are
            // passed.
            this.Appearing += new EventHandler(ExpertModularAlarm1Screen_Appearing);
            ExpertModularAlarm1Screen_Appearing(new object(),new EventArgs());
        }

        /// <summary>
        /// Alarm type 0 hides all six setting rows (a frame and a label each); any other value
        /// shows them. Because this runs on every Appearing, a type changed on the type page takes
        /// effect on return: for example, going from 0 to 3 and popping back makes the six rows
        /// reappear.
        /// </summary>
        private void ExpertModularAlarm1Screen_Appearing(object sender, EventArgs e)
        {
            if(HomeScreenDecoder.UsedDevice.DataDump_Alarm1Type == 0)
            {
                Alarm1OnValueFrame.IsVisible = false;
                Alarm1OnValueLabel.IsVisible = false;
                Alarm1OffValueFrame.IsVisible = false;
                Alarm1OffValueLabel.IsVisible = false;
                Alarm1OnDelayFrame.IsVisible = false;
                Alarm1OnDelayLabel.IsVisible = false;
                Alarm1OffDelayFrame.IsVisible = false;
                Alarm1OffDelayLabel.IsVisible = false;
                Alarm1WarningFrame.IsVisible = false;
                Alarm1WarningLabel.IsVisible = false;
                Alarm1ContactFrame.IsVisible = false;
                Alarm1ContactLabel.IsVisible = false;
            }
            else
            {
                Alarm1OnValueFrame.IsVisible = true;
                Alarm1OnValueLabel.IsVisible = true;
                Alarm1OffValueFrame.IsVisible = true;
                Alarm1OffValueLabel.IsVisible = true;
                Alarm1OnDelayFrame.IsVisible = true;
                Alarm1OnDelayLabel.IsVisible = true;
                Alarm1OffDelayFrame.IsVisible = true;
                Alarm1OffDelayLabel.IsVisible = true;
                Alarm1WarningFrame.IsVisible = true;
                Alarm1WarningLabel.IsVisible = true;
                Alarm1ContactFrame.IsVisible = true;
                Alarm1ContactLabel.IsVisible = true;
            }

        }

        private void ReturnToPage(object sender, System.EventArgs e)
        {
            // The pop is not awaited, so this handler returns before the navigation finishes.
            Navigation.PopAsync();
        }

        private void Alarm1Type_Tapped(object sender, EventArgs e)
        {
            // The type row honours the installer lock like the other setting rows; only
            // OpenLockUnlockMenu skips the check.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false) Navigation.PushAsync(new ExpertModularAlarm1TypeScreen(HomeScreenDecoder));
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Alarm1OnValue_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // Picks the editor by the unit the alarm type measures: 1, 2 and 10 to 13 open the
                // voltage editor, 3 state of charge, 4 time, 5 and 6 current, 7 and 8 temperature,
                // and 9 the midpoint editor. For example, type 6 opens the current editor. Type 0,
                // and any value outside 0 to 13, matches no editor case, so a tap does nothing.
                switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm1Type)
                {
                    // Type 0 rows are hidden by the Appearing handler, so this case covers a tap
                    // that arrives while the type is still 0.
                    case 0:
                        break;
                    case 1:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 2:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 3:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueSoCScreen(HomeScreenDecoder));
                        break;
                    case 4:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueTimeScreen(HomeScreenDecoder));
                        break;
                    case 5:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueCurrentScreen(HomeScreenDecoder));
                        break;
                    case 6:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueCurrentScreen(HomeScreenDecoder));
                        break;
                    case 7:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueTemperatureScreen(HomeScreenDecoder));
                        break;
                    case 8:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueTemperatureScreen(HomeScreenDecoder));
                        break;
                    case 9:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueMidpntScreen(HomeScreenDecoder));
                        break;
                    case 10:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 11:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 12:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 13:
                        Navigation.PushAsync(new ExpertModularAlarm1OnValueVoltageScreen(HomeScreenDecoder));
                        break;
                }
            }
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Alarm1OffValue_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // Uses the same type-to-editor mapping as Alarm1OnValue_Tapped, but opens the
                // off-value editors; type 0 and unlisted values again push nothing.
                switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm1Type)
                {
                    case 0:
                        break;
                    case 1:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 2:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 3:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueSoCScreen(HomeScreenDecoder));
                        break;
                    case 4:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueTimeScreen(HomeScreenDecoder));
                        break;
                    case 5:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueCurrentScreen(HomeScreenDecoder));
                        break;
                    case 6:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueCurrentScreen(HomeScreenDecoder));
                        break;
                    case 7:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueTemperatureScreen(HomeScreenDecoder));
                        break;
                    case 8:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueTemperatureScreen(HomeScreenDecoder));
                        break;
                    case 9:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueMidpntScreen(HomeScreenDecoder));
                        break;
                    case 10:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 11:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 12:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                    case 13:
                        Navigation.PushAsync(new ExpertModularAlarm1OffValueVoltageScreen(HomeScreenDecoder));
                        break;
                }
            }
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        /// <summary>
        /// The delay, warning and contact editors do not depend on the alarm type; only the
        /// installer lock decides between the editor and the lock/unlock page.
        /// </summary>
        private void Alarm1OnDelay_Tapped(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false) Navigation.PushAsync(new ExpertModularAlarm1OnDelayScreen(HomeScreenDecoder));
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Alarm1OffDelay_Tapped(object sender, EventArgs e)
        {
            // Same lock check as the on-delay row, opening the off-delay editor when the device is
            // unlocked.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false) Navigation.PushAsync(new ExpertModularAlarm1OffDelayScreen(HomeScreenDecoder));
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Alarm1Warning_Tapped(object sender, EventArgs e)
        {
            // Pushes the warning editor only while the device is unlocked; otherwise the
            // lock/unlock page is shown.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false) Navigation.PushAsync(new ExpertModularAlarm1WarningScreen(HomeScreenDecoder));
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void Alarm1Contact_Tapped(object sender, EventArgs e)
        {
            // Pushes the contact editor only while the device is unlocked; otherwise the
            // lock/unlock page is shown.
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false) Navigation.PushAsync(new ExpertModularAlarm1ContactScreen(HomeScreenDecoder));
            else Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        private void OpenLockUnlockMenu(object sender, System.EventArgs e)
        {
            // Pushed whatever the current lock state is, so this is the route to change the lock
            // from this page.
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }
    }
}
