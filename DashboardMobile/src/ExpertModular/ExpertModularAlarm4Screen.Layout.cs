/*
 * Builds the Alarm 4 settings page in code as a two-row grid: a header row with the title, a back
 * button and a lock button, and a scrolling list of tappable setting frames below. Each frame
 * shows a setting name and a value bound by path to the page's binding context, with a comment
 * label under it. Only the Type frame and its comment start visible. Styles and colors come from
 * application resources by key, so those keys must exist before the page is built.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular {
	public partial class ExpertModularAlarm4Screen : ContentPage {
		private Button LockIndicator;
		private ScrollView Alarm4PageContent;
		private Frame Alarm4TypeFrame;
		private Frame Alarm4OnValueFrame;
		private Label Alarm4OnValueLabel;
		private Frame Alarm4OffValueFrame;
		private Label Alarm4OffValueLabel;
		private Frame Alarm4OnDelayFrame;
		private Label Alarm4OnDelayLabel;
		private Frame Alarm4OffDelayFrame;
		private Label Alarm4OffDelayLabel;
		private Frame Alarm4WarningFrame;
		private Label Alarm4WarningLabel;
		private Frame Alarm4ContactFrame;
		private Label Alarm4ContactLabel;

		private void InitializeComponent() {
			var pageGrid = new Grid {
				BackgroundColor = FindResource<Color>("PrimaryDarkColor"),
				Padding = new Thickness(0, 0, 0, 10)
			};
			pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
			pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

			var headerLabel = new Label {
				Style = FindResource<Style>("LabelPageHeaderStyle"),
				Text = "Alarm 4"
			};
			pageGrid.Children.Add(headerLabel, 0, 0);

			var backButton = new Button {
				Style = FindResource<Style>("ButtonHeaderBackButton"),
				ImageSource = "arrow_left_icon.png"
			};
			backButton.Clicked += ReturnToPage;
			pageGrid.Children.Add(backButton, 0, 0);

			LockIndicator = new Button {
				Style = FindResource<Style>("ButtonHeaderLockButton"),
				ImageSource = "lock_icon.png",
				IsEnabled = true,
				Margin = new Thickness(0, 0, 10, 0),
				Padding = new Thickness(5, 5, 5, 5),
				WidthRequest = 32
			};
			LockIndicator.SetBinding(VisualElement.IsVisibleProperty, "Bool_InstallerLock");
			LockIndicator.Clicked += OpenLockUnlockMenu;
			pageGrid.Children.Add(LockIndicator, 0, 0);

			var contentStack = new StackLayout();

			Alarm4TypeFrame = CreateMenuFrame("Type", "DataDump_String_Alarm4Type", true, Alarm4Type_Tapped);
			contentStack.Children.Add(Alarm4TypeFrame);
			contentStack.Children.Add(CreateCommentLabel("Choose which parameter will trigger this alarm. The default 'SOC.Low' for example, will trigger an alarm when the State of Charge has dropped below a bottom limit.\n", true));

			Alarm4OnValueFrame = CreateMenuFrame("On Value", "DataDump_String_Alarm4OnValue", false, Alarm4OnValue_Tapped);
			contentStack.Children.Add(Alarm4OnValueFrame);
			Alarm4OnValueLabel = CreateCommentLabel("Activates the alarm when the parameter has reached this value.\n", false);
			contentStack.Children.Add(Alarm4OnValueLabel);

			Alarm4OffValueFrame = CreateMenuFrame("Off Value", "DataDump_String_Alarm4OffValue", false, Alarm4OffValue_Tapped);
			contentStack.Children.Add(Alarm4OffValueFrame);
			Alarm4OffValueLabel = CreateCommentLabel("Deactivates the alarm when the parameter has reached this value.\n", false);
			contentStack.Children.Add(Alarm4OffValueLabel);

			Alarm4OnDelayFrame = CreateMenuFrame("On Delay", "DataDump_String_Alarm4OnDelay", false, Alarm4OnDelay_Tapped);
			contentStack.Children.Add(Alarm4OnDelayFrame);
			Alarm4OnDelayLabel = CreateCommentLabel("This is the time the Alarm on condition must be met before the alarm is activated.\n", false);
			contentStack.Children.Add(Alarm4OnDelayLabel);

			Alarm4OffDelayFrame = CreateMenuFrame("Off Delay", "DataDump_String_Alarm4OffDelay", false, Alarm4OffDelay_Tapped);
			contentStack.Children.Add(Alarm4OffDelayFrame);
			Alarm4OffDelayLabel = CreateCommentLabel("This is the time the Alarm off condition must be met before the alarm is deactivated.\n", false);
			contentStack.Children.Add(Alarm4OffDelayLabel);

			Alarm4WarningFrame = CreateMenuFrame("Warning", "DataDump_String_Alarm4Warning", false, Alarm4Warning_Tapped);
			contentStack.Children.Add(Alarm4WarningFrame);
			Alarm4WarningLabel = CreateCommentLabel("Choose whether or not the active alarm is shown on the display ('Vis.') or an audible alarm ('Aud') will sound. The audible alarm will stop sounding when the alarm has been cleared, or when a key is pressed. When the audible alarm is not interrupted, the alarm interval will slow down automatically against time.\n", false);
			contentStack.Children.Add(Alarm4WarningLabel);

			Alarm4ContactFrame = CreateMenuFrame("Contact", "DataDump_String_Alarm4Contact", false, Alarm4Contact_Tapped);
			contentStack.Children.Add(Alarm4ContactFrame);
			Alarm4ContactLabel = CreateCommentLabel("Choose which alarm relay contact to use with this alarm. Select 'Off' to not use any alarm contact. Select 'Internal' to use the battery monitor's internal alarm relay. Select 'External 1' to 'External 8' to use an external alarm contact (only to be used with the optional relay accessories).\n", false);
			contentStack.Children.Add(Alarm4ContactLabel);

			Alarm4PageContent = new ScrollView { Content = contentStack };
			pageGrid.Children.Add(Alarm4PageContent, 0, 1);

			Content = pageGrid;
		}

		/// <summary>
		/// Lays out name (star width, takes leftover space), bound value and arrow in three
		/// columns; a tap anywhere on the frame raises the given handler.
		/// </summary>
		private Frame CreateMenuFrame(string name, string valuePath, bool isVisible, EventHandler tapped) {
			var grid = new Grid();
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			var nameLabel = new Label {
				Style = FindResource<Style>("LabelMenuItemName"),
				Text = name
			};
			// Name and value text colors both follow Color_LockedText.
			nameLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
			grid.Children.Add(nameLabel, 0, 0);

			var valueLabel = new Label {
				Style = FindResource<Style>("LabelMenuItemValue"),
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			// The "{0}" format shows whatever type the bound value has as its string form.
			valueLabel.SetBinding(Label.TextProperty, valuePath, stringFormat: "{0}");
			valueLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
			grid.Children.Add(valueLabel, 1, 0);

			var arrowImage = new Image {
				Source = "arrow_right_icon.png",
				HorizontalOptions = LayoutOptions.End
			};
			grid.Children.Add(arrowImage, 2, 0);

			var frame = new Frame {
				BackgroundColor = FindResource<Color>("PrimaryColor"),
				BorderColor = FindResource<Color>("PrimaryColor"),
				HasShadow = false,
				CornerRadius = 10,
				Margin = new Thickness(10, 8, 10, 8),
				IsVisible = isVisible,
				Content = grid
			};
			var tapGesture = new TapGestureRecognizer();
			tapGesture.Tapped += tapped;
			frame.GestureRecognizers.Add(tapGesture);
			return frame;
		}

		private static Label CreateCommentLabel(string text, bool isVisible) {
			return new Label {
				Style = FindResource<Style>("LabelMenuItemComment"),
				IsVisible = isVisible,
				Text = text
			};
		}

		/// <summary>
		/// Casts the resource stored under that key, so a missing key or a value of another type
		/// throws instead of yielding a default.
		/// </summary>
		private static T FindResource<T>(string key) {
			return (T)Application.Current.Resources[key];
		}
	}
}
