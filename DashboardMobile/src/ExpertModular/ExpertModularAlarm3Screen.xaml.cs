using System;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertModularAlarm3Screen : ContentPage
    {
        //Created a Quick Link Decoder
        private QuickLinkEncoderDecoder HomeScreenDecoder;

        /////////////
        //Constructors
        /////////////
        #region Constructors
        // Contructor when a device type is already known
        public ExpertModularAlarm3Screen(QuickLinkEncoderDecoder UsedDecoder)
        {
            //Pull elements on the page
            InitializeComponent();
            //Ensure there is no default nav bar
            NavigationPage.SetHasNavigationBar(this, false);

            //Assign the decoder itself
            HomeScreenDecoder = UsedDecoder;

            //Assign the bindings data
            Alarm3PageContent.BindingContext = UsedDecoder.UsedDevice;
            // The lock icon binds to the same device object as the page content, so a change to
            // the installer lock shows here without rebuilding the page.
            LockIndicator.BindingContext = UsedDecoder.UsedDevice;

            //Add hook as we navigate onto this sceen
            Appearing += ExpertModularAlarm3Screen_Appearing;

            //By default, hide or show the lower values
            ExpertModularAlarm3Screen_Appearing(new object(), new EventArgs());
        }
        #endregion

        /////////////
        //Data Handleing
        /////////////
        #region Data Handling
        //Update the page contents
        private void ExpertModularAlarm3Screen_Appearing(object sender, EventArgs e)
        {
            //Depending on the alarm type, fill the lower content
            if (HomeScreenDecoder.UsedDevice.DataDump_Alarm3Type == 0)
            {
                //General off (Hide all)
                Alarm3OnValueFrame.IsVisible = false;
                // While the type is 0 every detail frame is hidden together with its label, so no
                // orphan label is left on screen. Add any new detail row to both branches.
                Alarm3OnValueLabel.IsVisible = false;
                Alarm3OffValueFrame.IsVisible = false;
                Alarm3OffValueLabel.IsVisible = false;

                Alarm3OnDelayFrame.IsVisible = false;
                Alarm3OnDelayLabel.IsVisible = false;
                Alarm3OffDelayFrame.IsVisible = false;
                Alarm3OffDelayLabel.IsVisible = false;

                Alarm3WarningFrame.IsVisible = false;
                Alarm3WarningLabel.IsVisible = false;

                Alarm3ContactFrame.IsVisible = false;
                Alarm3ContactLabel.IsVisible = false;
            }
            else
            {
                //Alarm active (All Visable)
                Alarm3OnValueFrame.IsVisible = true;
                // Any nonzero type shows all rows, so the tap handlers below must cope with every
                // type value that can be stored, not only 0.
                Alarm3OnValueLabel.IsVisible = true;
                Alarm3OffValueFrame.IsVisible = true;
                Alarm3OffValueLabel.IsVisible = true;

                Alarm3OnDelayFrame.IsVisible = true;
                Alarm3OnDelayLabel.IsVisible = true;
                Alarm3OffDelayFrame.IsVisible = true;
                Alarm3OffDelayLabel.IsVisible = true;

                Alarm3WarningFrame.IsVisible = true;
                Alarm3WarningLabel.IsVisible = true;

                Alarm3ContactFrame.IsVisible = true;
                Alarm3ContactLabel.IsVisible = true;
            }
        }
        #endregion

        #region Header Items

        //Allow escape out of page
        private void ReturnToPage(object sender, EventArgs e)
        {
            // This is not awaited, so the handler returns before the pop finishes. Nothing after
            // it depends on the pop being complete.
            Navigation.PopAsync();
        }

        //Allow access to the locked menu
        private void OpenLockUnlockMenu(object sender, EventArgs e)
        {
            // The lock page gets the same decoder instance, so whatever it changes on the device
            // is what this page reads when it appears again.
            Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
        }

        #endregion

        /////////////
        //Data Change + UI Updates
        /////////////
        #region Data Change Popups by Frame

        //Method to allow users to travel to the Alarm Type selector
        private void Alarm3Type_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // The lock flag is read again on every tap instead of being cached. Unlocking on
                // the lock page therefore takes effect as soon as the user comes back.
                Navigation.PushAsync(new ExpertModularAlarm3TypeScreen(HomeScreenDecoder));
            }
            else
            {
                // When locked, every row sends the user to the same unlock page instead of
                // ignoring the tap.
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Sub menu for the On Value Setpoint changes
        private void Alarm3OnValue_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // Any type value outside 1 to 13, including 0, matches no case, so the tap does
                // nothing and no page is pushed. Type 0 normally cannot reach here because the
                // appearing handler hides this row.
                switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm3Type)
                {
                    //Related to shunt Current < set
                    case (1):
                        {
                            // Types 1, 2, 10 and 11 all open the same editor. If one of them needs
                            // its own screen, change only that case.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to shunt Current > set
                    case (2):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to SoC < Set
                    case (3):
                        {
                            // Type 3 is the only type that opens the SoC editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueSoCScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Tm to empty < Set
                    case (4):
                        {
                            // Type 4 is the only type that opens the Time editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueTimeScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Charging current > Set
                    case (5):
                        {
                            // Types 5 and 6 share the Current editor, which sets one value
                            // whatever the direction.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueCurrentScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Discharging current > Set
                    case (6):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueCurrentScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Temperature difference > Set
                    case (7):
                        {
                            // Types 7 and 8 share the Temperature editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueTemperatureScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to PCB Temperature > Set
                    case (8):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueTemperatureScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Temp Sensor Fault
                    case (9):
                        {
                            // Type 9 opens the Midpnt editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueMidpntScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Shunt < Setpoint
                    case (10):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Shunt > Setpoint
                    case (11):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Ambient Temperature > Set
                    case (12):
                        {
                            // Types 12 and 13 open the same editor as types 1, 2, 10 and 11.
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Ambient Temperature < Set
                    case (13):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OnValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }
                }
            }
            else
            {
                // A locked device opens the unlock page whatever the alarm type is, even a type
                // that opens no editor when unlocked.
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Sub menu for the Off Value Setpoint changes
        private void Alarm3OffValue_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // As with the On value editor, a type outside 1 to 13 pushes no page. Each case
                // should open the Off editor that pairs with the On editor chosen for the same
                // type.
                switch (HomeScreenDecoder.UsedDevice.DataDump_Alarm3Type)
                {
                    //Related to shunt Current < set
                    case (1):
                        {
                            // This keeps the same grouping as the On value switch: 1, 2, 10, 11,
                            // 12 and 13 use the Voltage editor here too.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to shunt Current > set
                    case (2):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to SoC < Set
                    case (3):
                        {
                            // Type 3 opens the SoC editor, matching its On editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueSoCScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Tm to empty < Set
                    case (4):
                        {
                            // Type 4 opens the Time editor, matching its On editor.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueTimeScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Charging current > Set
                    case (5):
                        {
                            // Types 5 and 6 share the Current editor, matching the On side.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueCurrentScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Dischargeing current > Set
                    case (6):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueCurrentScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Temperature difference > Set
                    case (7):
                        {
                            // Types 7 and 8 share the Temperature editor, matching the On side.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueTemperatureScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to PCB Temperature > Set
                    case (8):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueTemperatureScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Temp Sensor Fault
                    case (9):
                        {
                            // Type 9 opens the Midpnt editor, matching the On side.
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueMidpntScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Shunt < Setpoint
                    case (10):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Shunt > Setpoint
                    case (11):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Ambient Temperature > Set
                    case (12):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }

                    //Related to Ambient Temperature < Set
                    case (13):
                        {
                            Navigation.PushAsync(new ExpertModularAlarm3OffValueVoltageScreen(HomeScreenDecoder));
                            break;
                        }
                }
            }
            else
            {
                // The locked branch here is the same as in every other row handler.
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Method to allow users to travel to the Alarm On Delay selector
        private void Alarm3OnDelay_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // The delay, warning and contact editors do not depend on the alarm type, so any
                // nonzero type reaches them.
                Navigation.PushAsync(new ExpertModularAlarm3OnDelayScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Method to allow users to travel to the Alarm Off Delay selector
        private void Alarm3OffDelay_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // The Off delay editor also ignores the type. Only the lock flag decides which
                // page opens.
                Navigation.PushAsync(new ExpertModularAlarm3OffDelayScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Method to allow users to travel to the Alarm Warning selector
        private void Alarm3Warning_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // The warning editor is pushed with the shared decoder, so its edits go to the
                // same device this page binds to.
                Navigation.PushAsync(new ExpertModularAlarm3WarningScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }

        //Method to allow users to travel to the Alarm Contact selector
        private void Alarm3Contact_Tapped(object sender, EventArgs e)
        {
            //Only allow if the device is unlocked
            if (HomeScreenDecoder.UsedDevice.Bool_InstallerLock == false)
            {
                // The contact editor follows the same lock rule as the other rows.
                Navigation.PushAsync(new ExpertModularAlarm3ContactScreen(HomeScreenDecoder));
            }
            else
            {
                Navigation.PushAsync(new ExpertModularLockUnlockScreen(HomeScreenDecoder));
            }
        }
        #endregion
    }
}
