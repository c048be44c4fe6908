using System;
using System.Globalization;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace Dashboard_Mobile.ExpertModular
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExpertModularLockUnlockScreen : ContentPage
	{
		QuickLinkEncoderDecoder HomeScreenDecoder = null;
		string PinText = "";
		private string secretpin = "";
		private int count;
		private const string UsedSecretPin = "9876";
		private int specialbutton;
		private bool isTimerRunning;
		public ExpertModularLockUnlockScreen(QuickLinkEncoderDecoder UsedDecoder)
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);

			HomeScreenDecoder = UsedDecoder;

            BindingContext = this;
            LockIndicator.BindingContext = HomeScreenDecoder.UsedDevice;
            LockIndicator.SetBinding(IsVisibleProperty, "Bool_InstallerLock");
            double buttonSize = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density / 5;

			Console.WriteLine("Unsaturated button size = " + buttonSize);
            if (buttonSize>84)
            {
                buttonSize = 84;
            }
            if (buttonSize<64)
            {
                buttonSize = 64;
            }

            ButtonSize = Math.Truncate(buttonSize);
            ButtonSpacing = Math.Truncate(ButtonSize / 5);
            ButtonRadius = Math.Truncate(ButtonSize / 2);
            PinProgressCharacterSpacing = Math.Truncate(ButtonSize / 6);

            InstallerLockEnabled = HomeScreenDecoder.UsedDevice.Bool_InstallerLock;

            Console.WriteLine("Button size = " + ButtonSize);
            Console.WriteLine("Button spacing = " + ButtonSpacing);
            Console.WriteLine("PIN progress character spacing = " + PinProgressCharacterSpacing);
            Console.WriteLine("Button radius = " + ButtonRadius);
        }

		private void ReturnToPage(object sender, EventArgs e)
		{
			Navigation.PopAsync();
		}

		private async void Button_Clicked(object sender, EventArgs e)
		{
			switch ((sender as Button).Text)
			{
				case "0":
					Console.WriteLine("pressed 0");
					PinText += "0";
					break;
				case "1":
					Console.WriteLine("pressed 1");
					PinText += "1";
					break;
				case "2":
					Console.WriteLine("pressed 2");
					PinText += "2";
					break;
				case "3":
					Console.WriteLine("pressed 3");
					PinText += "3";
					break;
				case "4":
					Console.WriteLine("pressed 4");
					PinText += "4";
					break;
				case "5":
					Console.WriteLine("pressed 5");
					PinText += "5";
					break;
				case "6":
					Console.WriteLine("pressed 6");
					PinText += "6";
					break;
				case "7":
					Console.WriteLine("pressed 7");
					PinText += "7";
					break;
				case "8":
					Console.WriteLine("pressed 8");
					PinText += "8";
					break;
				case "9":
					Console.WriteLine("pressed 9");
					PinText += "9";
					break;
				case "Clear":
					Console.WriteLine("pressed Clear");
					PinText = "";
					break;
				default:
					break;
			}

			switch (PinText.Length)
			{
				case 0:
					EnteredPin.Text = "○○○○";
					break;
				case 1:
					EnteredPin.Text = "◉○○○";
					break;
				case 2:
					EnteredPin.Text = "◉◉○○";
					break;
				case 3:
					EnteredPin.Text = "◉◉◉○";
					break;
				case 4:
					EnteredPin.Text = "◉◉◉◉";
					break;
				default:
					EnteredPin.Text = "◉◉◉◉";
					break;
			}

			Console.WriteLine("current text = " + PinText);

			if (PinText.Length == 4)
			{
				await CheckPin();
			}

		}

		async Task CheckPin()
		{
			if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
			{
				//  Lock the device
				uint PinCodeNumber = UInt32.Parse(PinText, NumberStyles.HexNumber);
				HomeScreenDecoder.UsedDevice.PinUpdateCompleted = 0;
				HomeScreenDecoder.StartLockSequence(PinCodeNumber);

				while (HomeScreenDecoder.UsedDevice.PinUpdateCompleted == 0)
				{
					await Task.Delay(100);
				}
			}
			else
			{
				// Unlock the device
				uint PinCodeNumber = UInt32.Parse(PinText, NumberStyles.HexNumber);
				HomeScreenDecoder.UsedDevice.PinUpdateCompleted = 0;
				HomeScreenDecoder.StartUnlockSequence(PinCodeNumber);

				while (HomeScreenDecoder.UsedDevice.PinUpdateCompleted == 0)
				{
					await Task.Delay(100);
				}
			}


			switch (HomeScreenDecoder.UsedDevice.PinUpdateCompleted)
			{
				case 1:
					await Navigation.PopAsync();
					EnteredPin.Text = "○○○○";
					PinText = "";
					break;
				case 2:
					EnteredPin.Text = "○○○○";
					PinText = "";
					await DisplayAlert("Incorrect PIN code", null, "OK");
					break;
				case 3:
					EnteredPin.Text = "○○○○";
					PinText = "";
					await DisplayAlert("Failed to unlock device", null, "OK");
					break;
				default:
					break;
			}
		}


		private void LockIndicator_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (HomeScreenDecoder != null)
			{
				if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock == 0)
				{
                    ScreenName_Label.Text = "Lock Device";
					CenterText_Label.Text = "Enter desired pin code to lock device";
				}
				else
				{
                    CenterText_Label.Text = "Enter pin code to unlock device";
					ScreenName_Label.Text = "Unlock Device";
				}
			}
		}

        // check when pressing down on number 4
        private void Button_Pressed(object sender, EventArgs e)
        {
            if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock != 0)
            {
                if (PinText.Length == 3)
                {
                    count = 0;
                    isTimerRunning = true;
                    Device.StartTimer(new TimeSpan(0, 0, 1), TimerFunction);
                }
            }
        }




        // check when releasing before button is released
        private void Button_Released(object sender, EventArgs e)
        {
            isTimerRunning = false;
            if (PinText.Length == 3)
            {
                EnteredPin.TextColor = (Color)Application.Current.Resources["SecondaryColor"];
                var b = sender as Button;
                Console.WriteLine("released " + b.Text);

                if (HomeScreenDecoder.UsedDevice.SOLRODOR_InstallerLock != 0)
                {
                    if (count > 5)
                    {
                        secretpin = PinText + b.Text;
                        if (secretpin == UsedSecretPin)
                        {
                            specialbutton = 1;
                            Console.WriteLine("enter special mode with pin " + secretpin);
                        }
                    }
                    else
                    {
                        specialbutton = 0;
                        Console.WriteLine("nothing changed");
                    }
                }
            }
        }

        public bool TimerFunction()
        {
            count++;
            if (count > 5)
            {
                if (isTimerRunning)
                {
                    EnteredPin.TextColor = Color.Orange;
                }
            }
            return isTimerRunning;
        }

        private void LockIndicator_Clicked(object sender, EventArgs e)
        {
            if (specialbutton == 1)
            {
                if (secretpin == UsedSecretPin)
                {
                    HomeScreenDecoder.UsedDevice.PinUpdateCompleted = 0;
                    HomeScreenDecoder.StartUnlockSequence(0xEEEE);
                    specialbutton = 0;
                }
                specialbutton = 0;
            }
        }

		public double ButtonSize
		{
			set
			{
				_buttonSize = value;
				OnPropertyChanged(nameof(ButtonSize));
			}
			get => _buttonSize;
		}

		public double ButtonSpacing
		{
			set
			{
				_buttonSpacing = value;
				OnPropertyChanged(nameof(ButtonSpacing));
			}
			get => _buttonSpacing;
		}

		public double ButtonRadius
		{
			set
			{
				_buttonRadius = value;
				OnPropertyChanged(nameof(ButtonRadius));
			}
			get => _buttonRadius;
		}

		public double PinProgressCharacterSpacing
		{
			set
			{
				_pinProgressCharacterSpacing = value;
				OnPropertyChanged(nameof(PinProgressCharacterSpacing));
			}
			get => _pinProgressCharacterSpacing;
		}

		public bool InstallerLockEnabled
		{
			set
			{
				_installerLockEnabled = value;
				OnPropertyChanged(nameof(InstallerLockEnabled));
			}
			get => _installerLockEnabled;
		}

		private double _buttonSize;
		private double _buttonSpacing;
		private double _buttonRadius;
		private double _pinProgressCharacterSpacing;
		private bool _installerLockEnabled;
	}
}
