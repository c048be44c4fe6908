/*
 * Builds the Battery Bank 1 settings page in code as a two-row grid: a 50-unit header with title,
 * back button and lock button, then a scrolling list of tappable setting rows, each followed by an
 * explanatory label. Row values, text colors and the lock button's visibility come from bindings
 * resolved against the page's BindingContext, and taps call the supplied handlers. Styles and
 * colors come from GetStaticResource.
 */
using System;
using Xamarin.Forms;

namespace Dashboard_Mobile.ExpertModular
{
    public partial class ExpertModularBank1SettingsScreen : ContentPage
    {
        /// <summary>
        /// Both fields stay null until InitializeComponent assigns them at its end.
        /// </summary>
        private Button LockIndicator;
        private ScrollView Bank1PageContent;

        private void InitializeComponent()
        {
            var pageGrid = new Grid
            {
                BackgroundColor = GetStaticResource<Color>("PrimaryDarkColor"),
                Padding = new Thickness(0, 0, 0, 10)
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var headerLabel = new Label
            {
                Style = GetStaticResource<Style>("LabelPageHeaderStyle"),
                Text = "Battery Bank 1 (Main)"
            };
            Grid.SetRow(headerLabel, 0);
            pageGrid.Children.Add(headerLabel);

            var backButton = new Button
            {
                Style = GetStaticResource<Style>("ButtonHeaderBackButton"),
                ImageSource = ImageSource.FromFile("arrow_left_icon.png")
            };
            Grid.SetRow(backButton, 0);
            backButton.Clicked += ReturnToPage;
            pageGrid.Children.Add(backButton);

            var lockButton = new Button
            {
                Style = GetStaticResource<Style>("ButtonHeaderLockButton"),
                ImageSource = ImageSource.FromFile("lock_icon.png"),
                IsEnabled = true,
                Margin = new Thickness(0, 0, 10, 0),
                Padding = new Thickness(5, 5, 5, 5),
                WidthRequest = 32
            };
            Grid.SetRow(lockButton, 0);
            lockButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Bool_InstallerLock"));
            lockButton.Clicked += OpenLockUnlockMenu;
            pageGrid.Children.Add(lockButton);

            var pageContent = new ScrollView();
            Grid.SetRow(pageContent, 1);

            var menuStack = new StackLayout();
            menuStack.Children.Add(CreateMenuItem("Battery Type", "DataDump_String_BB1Type", "{0}", Bank1Type_Tapped));
            menuStack.Children.Add(CreateMenuComment("Choose the chemistry type of your battery.\n"));
            menuStack.Children.Add(CreateMenuItem("Battery Capacity", "DataDump_String_BB1Capacity", "{0}", Bank1Capacity_Tapped));
            menuStack.Children.Add(CreateMenuComment("Your Main battery's capacity in Amphours.\n"));
            menuStack.Children.Add(CreateMenuItem("Nominal Discharge Rate", "DataDump_String_BB1NominalDischargeRate", "{0}", Bank1NominalDischargeRate_Tapped));
            menuStack.Children.Add(CreateMenuComment("The discharge rate (or C-rating) in hours at which the battery manufacturer rates your battery's capacity.\n"));
            menuStack.Children.Add(CreateMenuItem("Nominal Temperature", "DataDump_String_BB1NominalTemperature", "{0}", Bank1NominalTemperature_Tapped));
            menuStack.Children.Add(CreateMenuComment("The temperature at which the battery manufacturer rates your battery's capacity.\n"));
            menuStack.Children.Add(CreateMenuItem("Peukert's Exponent", "DataDump_Float_BB1PeukertExponent", "{0:0.00}", Bank1PeukertExponent_Tapped));
            menuStack.Children.Add(CreateMenuComment("Peukert's exponent represents the effect of reducing battery capacity at higher discharge rates. When the Peukert value of your battery is unknown, it is recommended to keep this value at '1.17'. A value of '1.00' disables the Peukert compensation and could be used for Lithium based batteries.\n"));
            menuStack.Children.Add(CreateMenuItem("Average Battery Temperature", "DataDump_String_BB1AverageTemperature", "{0}", Bank1AverageTemperature_Tapped));
            menuStack.Children.Add(CreateMenuComment("Setup the average battery temperature in case no temperature sensor is connected. When a temperature sensor is connected, the temperature readout in the Normal Operating Mode is enabled.\n"));
            menuStack.Children.Add(CreateMenuItem("Name", "DataDump_String_BB1Name", "{0}", Bank1Name_Tapped));
            menuStack.Children.Add(CreateMenuComment("Choose a display name for your battery bank that comes nearest to your application.\n"));

            pageContent.Content = menuStack;
            pageGrid.Children.Add(pageContent);

            LockIndicator = lockButton;
            Bank1PageContent = pageContent;

            Content = pageGrid;
        }

        /// <summary>
        /// The star name column takes the width left over by the two auto columns for value and
        /// arrow.
        /// </summary>
        private Frame CreateMenuItem(string name, string valuePath, string valueFormat, EventHandler tapped)
        {
            var frame = new Frame
            {
                BackgroundColor = GetStaticResource<Color>("PrimaryColor"),
                BorderColor = GetStaticResource<Color>("PrimaryColor"),
                HasShadow = false,
                CornerRadius = 10,
                Margin = new Thickness(10, 8, 10, 8)
            };

            // The recognizer sits on the frame, so a tap anywhere on the row calls the handler.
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
                Style = GetStaticResource<Style>("LabelMenuItemName"),
                Text = name
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextColorProperty, new Binding("Color_LockedText"));
            itemGrid.Children.Add(nameLabel);

            var valueLabel = new Label
            {
                Style = GetStaticResource<Style>("LabelMenuItemValue")
            };
            Grid.SetRow(valueLabel, 0);
            Grid.SetColumn(valueLabel, 1);
            // valueFormat shapes the bound value; for example, "{0:0.00}" shows 1.2 as "1.20".
            valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: valueFormat));
            // This binds the same color source as the name label, so both texts change color
            // together.
            valueLabel.SetBinding(Label.TextColorProperty, new Binding("Color_LockedText"));
            itemGrid.Children.Add(valueLabel);

            var arrowImage = new Image
            {
                Source = ImageSource.FromFile("arrow_right_icon.png"),
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(arrowImage, 0);
            Grid.SetColumn(arrowImage, 2);
            itemGrid.Children.Add(arrowImage);

            frame.Content = itemGrid;
            return frame;
        }

        private Label CreateMenuComment(string text)
        {
            return new Label
            {
                Style = GetStaticResource<Style>("LabelMenuItemComment"),
                Text = text
            };
        }

        /// <summary>
        /// Page resources are tried first; if the key is missing there, the application indexer
        /// throws KeyNotFoundException, and a wrong type throws InvalidCastException.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (T)value;
            }
            return (T)Application.Current.Resources[key];
        }
    }
}
