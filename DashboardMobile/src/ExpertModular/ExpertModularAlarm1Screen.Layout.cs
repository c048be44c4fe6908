/*
 * Builds the Alarm 1 settings page in code. InitializeComponent lays out a two-row grid: a 50-unit
 * header row with the title, back button and lock button, and a scrolling stack of tappable
 * setting rows below it. Each row comes from CreateMenuFrame, which binds its value text and text
 * colour to paths on the page's binding context, and is followed by a help label from
 * CreateMenuComment. Only the Type row and its help text start visible; the other rows and labels
 * start hidden and are held in fields. All styles and colours come from application-wide resources
 * through GetStaticResource.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularAlarm1Screen : ContentPage
    {
        /// <summary>
        /// Shown only while the bound Bool_InstallerLock is true; tapping it opens the lock menu.
        /// </summary>
        private Button LockIndicator;
        private ScrollView Alarm1PageContent;
        private Frame Alarm1TypeFrame;
        private Frame Alarm1OnValueFrame;
        private Label Alarm1OnValueLabel;
        private Frame Alarm1OffValueFrame;
        private Label Alarm1OffValueLabel;
        private Frame Alarm1OnDelayFrame;
        private Label Alarm1OnDelayLabel;
        private Frame Alarm1OffDelayFrame;
        private Label Alarm1OffDelayLabel;
        private Frame Alarm1WarningFrame;
        private Label Alarm1WarningLabel;
        private Frame Alarm1ContactFrame;
        private Label Alarm1ContactLabel;

        public ExpertModularAlarm1Screen()
        {
            // Builds the whole visual tree and assigns it to Content.
            InitializeComponent();
        }

        /// <summary>
        /// All three header controls share row 0 and overlap, so their styles decide where each one
        /// sits within that row.
        /// </summary>
        private void InitializeComponent()
        {
            var pageGrid = new Grid
            {
                BackgroundColor = (Color)GetStaticResource("PrimaryDarkColor"),
                Padding = new Thickness(0, 0, 0, 10)
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerLabel = new Label
            {
                Style = (Style)GetStaticResource("LabelPageHeaderStyle"),
                Text = "Alarm 1"
            };
            Grid.SetRow(headerLabel, 0);
            pageGrid.Children.Add(headerLabel);

            var backButton = new Button
            {
                Style = (Style)GetStaticResource("ButtonHeaderBackButton"),
                ImageSource = ImageSource.FromFile("arrow_left_icon.png")
            };
            backButton.Clicked += ReturnToPage;
            Grid.SetRow(backButton, 0);
            pageGrid.Children.Add(backButton);

            LockIndicator = new Button
            {
                Style = (Style)GetStaticResource("ButtonHeaderLockButton"),
                ImageSource = ImageSource.FromFile("lock_icon.png"),
                IsEnabled = true,
                Margin = new Thickness(0, 0, 10, 0),
                Padding = new Thickness(5, 5, 5, 5),
                WidthRequest = 32
            };
            LockIndicator.SetBinding(VisualElement.IsVisibleProperty, "Bool_InstallerLock");
            LockIndicator.Clicked += OpenLockUnlockMenu;
            Grid.SetRow(LockIndicator, 0);
            pageGrid.Children.Add(LockIndicator);

            var itemsStack = new StackLayout();

            Alarm1TypeFrame = CreateMenuFrame("Type", "DataDump_String_Alarm1Type", Alarm1Type_Tapped, true);
            itemsStack.Children.Add(Alarm1TypeFrame);
            itemsStack.Children.Add(CreateMenuComment("Choose which parameter will trigger this alarm. The default 'SOC.Low' for example, will trigger an alarm when the State of Charge has dropped below a bottom limit.\n", true));

            Alarm1OnValueFrame = CreateMenuFrame("On Value", "DataDump_String_Alarm1OnValue", Alarm1OnValue_Tapped, false);
            itemsStack.Children.Add(Alarm1OnValueFrame);
            Alarm1OnValueLabel = CreateMenuComment("Activates the alarm when the parameter has reached this value.\n", false);
            itemsStack.Children.Add(Alarm1OnValueLabel);

            Alarm1OffValueFrame = CreateMenuFrame("Off Value", "DataDump_String_Alarm1OffValue", Alarm1OffValue_Tapped, false);
            itemsStack.Children.Add(Alarm1OffValueFrame);
            Alarm1OffValueLabel = CreateMenuComment("Deactivates the alarm when the parameter has reached this value.\n", false);
            itemsStack.Children.Add(Alarm1OffValueLabel);

            Alarm1OnDelayFrame = CreateMenuFrame("On Delay", "DataDump_String_Alarm1OnDelay", Alarm1OnDelay_Tapped, false);
            itemsStack.Children.Add(Alarm1OnDelayFrame);
            Alarm1OnDelayLabel = CreateMenuComment("This is the time the Alarm on condition must be met before the alarm is activated.\n", false);
            itemsStack.Children.Add(Alarm1OnDelayLabel);

            Alarm1OffDelayFrame = CreateMenuFrame("Off Delay", "DataDump_String_Alarm1OffDelay", Alarm1OffDelay_Tapped, false);
            itemsStack.Children.Add(Alarm1OffDelayFrame);
            Alarm1OffDelayLabel = CreateMenuComment("This is the time the Alarm off condition must be met before the alarm is deactivated.\n", false);
            itemsStack.Children.Add(Alarm1OffDelayLabel);

            Alarm1WarningFrame = CreateMenuFrame("Warning", "DataDump_String_Alarm1Warning", Alarm1Warning_Tapped, false);
            itemsStack.Children.Add(Alarm1WarningFrame);
            Alarm1WarningLabel = CreateMenuComment("Choose whether or not the active alarm is shown on the display ('Vis.') or an audible alarm ('Aud') will sound. The audible alarm will stop sounding when the alarm has been cleared, or when a key is pressed. When the audible alarm is not interrupted, the alarm interval will slow down automatically against time.\n", false);
            itemsStack.Children.Add(Alarm1WarningLabel);

            Alarm1ContactFrame = CreateMenuFrame("Contact", "DataDump_String_Alarm1Contact", Alarm1Contact_Tapped, false);
            itemsStack.Children.Add(Alarm1ContactFrame);
            Alarm1ContactLabel = CreateMenuComment("Choose which alarm relay contact to use with this alarm. Select 'Off' to not use any alarm contact. Select 'Internal' to use the battery monitor's internal alarm relay. Select 'External 1' to 'External 8' to use an external alarm contact (only to be used with the optional relay accessories).\n", false);
            itemsStack.Children.Add(Alarm1ContactLabel);

            Alarm1PageContent = new ScrollView
            {
                Content = itemsStack
            };
            Grid.SetRow(Alarm1PageContent, 1);
            pageGrid.Children.Add(Alarm1PageContent);

            Content = pageGrid;
        }

        /// <summary>
        /// The name column has star width and takes whatever space is left after the value text and
        /// arrow, which size to their content. The tap handler is attached to the whole frame, so a
        /// tap anywhere in the row fires it.
        /// </summary>
        private Frame CreateMenuFrame(string name, string valuePath, EventHandler tapped, bool isVisible)
        {
            var frame = new Frame
            {
                BackgroundColor = (Color)GetStaticResource("PrimaryColor"),
                BorderColor = (Color)GetStaticResource("PrimaryColor"),
                HasShadow = false,
                CornerRadius = 10,
                Margin = new Thickness(10, 8, 10, 8),
                IsVisible = isVisible
            };

            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += tapped;
            frame.GestureRecognizers.Add(tapGesture);

            var itemGrid = new Grid();
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var nameLabel = new Label
            {
                Style = (Style)GetStaticResource("LabelMenuItemName"),
                Text = name
            };
            nameLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
            itemGrid.Children.Add(nameLabel, 0, 0);

            var valueLabel = new Label
            {
                Style = (Style)GetStaticResource("LabelMenuItemValue"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: "{0}"));
            valueLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
            itemGrid.Children.Add(valueLabel, 1, 0);

            var arrowImage = new Image
            {
                Source = ImageSource.FromFile("arrow_right_icon.png"),
                HorizontalOptions = LayoutOptions.End
            };
            itemGrid.Children.Add(arrowImage, 2, 0);

            frame.Content = itemGrid;
            return frame;
        }

        private Label CreateMenuComment(string text, bool isVisible)
        {
            return new Label
            {
                Style = (Style)GetStaticResource("LabelMenuItemComment"),
                IsVisible = isVisible,
                Text = text
            };
        }

        /// <summary>
        /// The ResourceDictionary indexer throws if the key is absent, and the callers' casts throw
        /// if the stored value has another type.
        /// </summary>
        private static object GetStaticResource(string key)
        {
            return Application.Current.Resources[key];
        }
    }
}
