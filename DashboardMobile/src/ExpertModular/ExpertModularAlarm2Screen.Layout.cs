/*
 * Builds the Alarm 2 settings page in code: a grid with a 50-unit header row holding the title,
 * back and lock buttons, and a scrolling stack of tappable setting frames, each followed by an
 * explanatory label. Only the Type frame and its label start visible. The other frames and labels
 * are kept in fields so they can be shown later. Values and text colours come from bindings, so
 * the page's BindingContext must supply the named paths.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularAlarm2Screen : ContentPage
    {
        /// <summary>
        /// These fields are assigned only at the end of InitializeComponent, so they stay null
        /// until it has run.
        /// </summary>
        private Button LockIndicator;
        private ScrollView Alarm2PageContent;
        private Frame Alarm2TypeFrame;
        private Frame Alarm2OnValueFrame;
        private Label Alarm2OnValueLabel;
        private Frame Alarm2OffValueFrame;
        private Label Alarm2OffValueLabel;
        private Frame Alarm2OnDelayFrame;
        private Label Alarm2OnDelayLabel;
        private Frame Alarm2OffDelayFrame;
        private Label Alarm2OffDelayLabel;
        private Frame Alarm2WarningFrame;
        private Label Alarm2WarningLabel;
        private Frame Alarm2ContactFrame;
        private Label Alarm2ContactLabel;

        private void InitializeComponent()
        {
            var pageGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("PrimaryDarkColor"),
                Padding = new Thickness(0, 0, 0, 10)
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerLabel = new Label
            {
                Style = GetResource<Style>("LabelPageHeaderStyle"),
                Text = "Alarm 2"
            };
            Grid.SetRow(headerLabel, 0);
            pageGrid.Children.Add(headerLabel);

            var backButton = new Button
            {
                Style = GetResource<Style>("ButtonHeaderBackButton"),
                ImageSource = "arrow_left_icon.png"
            };
            Grid.SetRow(backButton, 0);
            backButton.Clicked += ReturnToPage;
            pageGrid.Children.Add(backButton);

            var lockButton = new Button
            {
                Style = GetResource<Style>("ButtonHeaderLockButton"),
                ImageSource = "lock_icon.png",
                IsEnabled = true,
                Margin = new Thickness(0, 0, 10, 0),
                Padding = new Thickness(5, 5, 5, 5),
                WidthRequest = 32
            };
            Grid.SetRow(lockButton, 0);
            lockButton.SetBinding(VisualElement.IsVisibleProperty, "Bool_InstallerLock");
            lockButton.Clicked += OpenLockUnlockMenu;
            pageGrid.Children.Add(lockButton);

            var stack = new StackLayout();

            var typeFrame = CreateMenuFrame("Type", "DataDump_String_Alarm2Type", Alarm2Type_Tapped, true);
            stack.Children.Add(typeFrame);
            stack.Children.Add(CreateCommentLabel("Choose which parameter will trigger this alarm. The default 'SOC.Low' for example, will trigger an alarm when the State of Charge has dropped below a bottom limit.\n", true));

            var onValueFrame = CreateMenuFrame("On Value", "DataDump_String_Alarm2OnValue", Alarm2OnValue_Tapped, false);
            stack.Children.Add(onValueFrame);
            var onValueLabel = CreateCommentLabel("Activates the alarm when the parameter has reached this value.\n", false);
            stack.Children.Add(onValueLabel);

            var offValueFrame = CreateMenuFrame("Off Value", "DataDump_String_Alarm2OffValue", Alarm2OffValue_Tapped, false);
            stack.Children.Add(offValueFrame);
            var offValueLabel = CreateCommentLabel("Deactivates the alarm when the parameter has reached this value.\n", false);
            stack.Children.Add(offValueLabel);

            var onDelayFrame = CreateMenuFrame("On Delay", "DataDump_String_Alarm2OnDelay", Alarm2OnDelay_Tapped, false);
            stack.Children.Add(onDelayFrame);
            var onDelayLabel = CreateCommentLabel("This is the time the Alarm on condition must be met before the alarm is activated.\n", false);
            stack.Children.Add(onDelayLabel);

            var offDelayFrame = CreateMenuFrame("Off Delay", "DataDump_String_Alarm2OffDelay", Alarm2OffDelay_Tapped, false);
            stack.Children.Add(offDelayFrame);
            var offDelayLabel = CreateCommentLabel("This is the time the Alarm off condition must be met before the alarm is deactivated.\n", false);
            stack.Children.Add(offDelayLabel);

            var warningFrame = CreateMenuFrame("Warning", "DataDump_String_Alarm2Warning", Alarm2Warning_Tapped, false);
            stack.Children.Add(warningFrame);
            var warningLabel = CreateCommentLabel("Choose whether or not the active alarm is shown on the display ('Vis.') or an audible alarm ('Aud') will sound. The audible alarm will stop sounding when the alarm has been cleared, or when a key is pressed. When the audible alarm is not interrupted, the alarm interval will slow down automatically against time.\n", false);
            stack.Children.Add(warningLabel);

            var contactFrame = CreateMenuFrame("Contact", "DataDump_String_Alarm2Contact", Alarm2Contact_Tapped, false);
            stack.Children.Add(contactFrame);
            var contactLabel = CreateCommentLabel("Choose which alarm relay contact to use with this alarm. Select 'Off' to not use any alarm contact. Select 'Internal' to use the battery monitor's internal alarm relay. Select 'External 1' to 'External 8' to use an external alarm contact (only to be used with the optional relay accessories).\n", false);
            stack.Children.Add(contactLabel);

            var scrollView = new ScrollView { Content = stack };
            Grid.SetRow(scrollView, 1);
            pageGrid.Children.Add(scrollView);

            LockIndicator = lockButton;
            Alarm2PageContent = scrollView;
            Alarm2TypeFrame = typeFrame;
            Alarm2OnValueFrame = onValueFrame;
            Alarm2OnValueLabel = onValueLabel;
            Alarm2OffValueFrame = offValueFrame;
            Alarm2OffValueLabel = offValueLabel;
            Alarm2OnDelayFrame = onDelayFrame;
            Alarm2OnDelayLabel = onDelayLabel;
            Alarm2OffDelayFrame = offDelayFrame;
            Alarm2OffDelayLabel = offDelayLabel;
            Alarm2WarningFrame = warningFrame;
            Alarm2WarningLabel = warningLabel;
            Alarm2ContactFrame = contactFrame;
            Alarm2ContactLabel = contactLabel;

            Content = pageGrid;
        }

        /// <summary>
        /// Builds one setting row: the name on the left, the bound value right-aligned, then an
        /// arrow. A tap anywhere on the frame raises the given handler.
        /// </summary>
        private Frame CreateMenuFrame(string name, string valuePath, EventHandler tapped, bool isVisible)
        {
            var frame = new Frame
            {
                BackgroundColor = GetResource<Color>("PrimaryColor"),
                BorderColor = GetResource<Color>("PrimaryColor"),
                HasShadow = false,
                CornerRadius = 10f,
                Margin = new Thickness(10, 8, 10, 8),
                IsVisible = isVisible
            };
            var tapRecognizer = new TapGestureRecognizer();
            tapRecognizer.Tapped += tapped;
            frame.GestureRecognizers.Add(tapRecognizer);

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var nameLabel = new Label
            {
                Style = GetResource<Style>("LabelMenuItemName"),
                Text = name
            };
            nameLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
            grid.Children.Add(nameLabel, 0, 0);

            var valueLabel = new Label
            {
                Style = GetResource<Style>("LabelMenuItemValue"),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // The value text binds to valuePath on the BindingContext, and the "{0}" format turns
            // any bound type into its string form.
            valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: "{0}"));
            valueLabel.SetBinding(Label.TextColorProperty, "Color_LockedText");
            grid.Children.Add(valueLabel, 1, 0);

            var arrowImage = new Image
            {
                Source = "arrow_right_icon.png",
                HorizontalOptions = LayoutOptions.End
            };
            grid.Children.Add(arrowImage, 2, 0);

            frame.Content = grid;
            return frame;
        }

        private Label CreateCommentLabel(string text, bool isVisible)
        {
            var label = new Label
            {
                Style = GetResource<Style>("LabelMenuItemComment"),
                Text = text
            };
            // Labels are visible by default, so only the hidden case needs setting.
            if (!isVisible)
            {
                label.IsVisible = false;
            }
            return label;
        }

        /// <summary>
        /// Looks up page resources first, then application resources. A wrong type throws
        /// InvalidCastException.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (T)value;
            }
            return (T)Application.Current.Resources[key];
        }
    }
}
