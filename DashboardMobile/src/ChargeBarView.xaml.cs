/*
 * Wraps a SkiaSharp canvas from the XAML in a bindable charge bar, whose painting is done by a
 * ChargeStageDrawer built in the constructor. Setting ChargeStage repaints at once, while setting
 * ChargeStageAnimation tweens ChargeStage from the last target to the new one and repaints at each
 * step. Color and size properties are copied into the drawer when they change. The drawer reads
 * ChargeStage through a delegate on every paint, so the stage itself is never copied into it.
 */
using System;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChargeBarView : ContentView
    {
        public static readonly BindableProperty ChargeStageProperty =
            BindableProperty.Create("ChargeStage", typeof(double), typeof(ChargeBarView),
                propertyChanged: OnChargeStageChanged, defaultBindingMode: BindingMode.OneWay);
        /// <summary>
        /// The value set here is only the end point of an animation; ChargeStage is what actually
        /// gets drawn.
        /// </summary>
        public static readonly BindableProperty ChargeStageAnimationProperty =
            BindableProperty.Create("ChargeStageAnimation", typeof(double), typeof(ChargeBarView), 0.0d,
                propertyChanged: OnChargeStageAnimationChanged, defaultBindingMode: BindingMode.OneWay);
        
        public static readonly BindableProperty BarColorProperty =
            BindableProperty.Create("BarColor", typeof(Color), typeof(ChargeBarView), Color.White,
                propertyChanged: OnColorChanged, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty ShadowColorProperty =
            BindableProperty.Create("ShadowColor", typeof(Color), typeof(ChargeBarView), Color.Black,
                propertyChanged: OnColorChanged, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty CheckmarkColorProperty =
            BindableProperty.Create("CheckmarkColor", typeof(Color), typeof(ChargeBarView),
                propertyChanged: OnColorChanged, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Sizes are relative: LineWidth, SmallCircleWidth and ShadowWidth multiply the big
        /// circle's radius, while BigCircleWidth multiplies the canvas height.
        /// </summary>
        public static readonly BindableProperty LineWidthProperty =
            BindableProperty.Create("LineWidth", typeof(double), typeof(ChargeBarView), 0.20d,
                propertyChanged: OnSizeChanged, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty SmallCircleWidthProperty =
            BindableProperty.Create("SmallCircleWidth", typeof(double), typeof(ChargeBarView), 0.50d,
                propertyChanged: OnSizeChanged, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty BigCircleWidthProperty =
            BindableProperty.Create("BigCircleWidth", typeof(double), typeof(ChargeBarView), 0.95d,
                propertyChanged: OnSizeChanged, defaultBindingMode: BindingMode.OneWay);
        public static readonly BindableProperty ShadowWidthProperty =
            BindableProperty.Create("ShadowWidth", typeof(double), typeof(ChargeBarView), 0.15d,
                propertyChanged: OnSizeChanged, defaultBindingMode: BindingMode.OneWay);

        public double ChargeStage
        {
            get => (double)GetValue(ChargeStageProperty);
            set => SetValue(ChargeStageProperty, value);
        }
        public double ChargeStageAnimation
        {
            get => (double)GetValue(ChargeStageAnimationProperty);
            set => SetValue(ChargeStageAnimationProperty, value);
        }

        public Color BarColor
        {
            get => (Color)GetValue(BarColorProperty);
            set => SetValue(BarColorProperty, value);
        }
        public Color ShadowColor
        {
            get => (Color)GetValue(ShadowColorProperty);
            set => SetValue(ShadowColorProperty, value);
        }
        public Color CheckmarkColor
        {
            get => (Color)GetValue(CheckmarkColorProperty);
            set => SetValue(CheckmarkColorProperty, value);
        }

        public double LineWidth
        {
            get => (double)GetValue(LineWidthProperty);
            set => SetValue(LineWidthProperty, value);
        }
        public double SmallCircleWidth
        {
            get => (double)GetValue(SmallCircleWidthProperty);
            set => SetValue(SmallCircleWidthProperty, value);
        }
        public double BigCircleWidth
        {
            get => (double)GetValue(BigCircleWidthProperty);
            set => SetValue(BigCircleWidthProperty, value);
        }
        public double ShadowWidth
        {
            get => (double)GetValue(ShadowWidthProperty);
            set => SetValue(ShadowWidthProperty, value);
        }

        /// <summary>
        /// Holds the target of the last animation, so the next one starts from it; before any
        /// animation it is 0, so the first runs from 0.
        /// </summary>
        private double PreviousValue { get; set; }

        public ChargeStageDrawer _stageDrawer;

        private static void OnChargeStageChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ChargeBarView;
            item.SkCanvasView.InvalidateSurface();
        }

        private static void OnChargeStageAnimationChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ChargeBarView;
            // Each tick writes ChargeStage, whose change handler invalidates the canvas, so the
            // bar redraws about every 11 ms for 500 ms with ease-in-out.
            var animation = new Animation(v => item.ChargeStage = (float)v, item.PreviousValue, item.ChargeStageAnimation, Easing.CubicInOut);
            animation.Commit(item, "Progress", rate: 11, length: 500, finished: (l, c) =>
                {
                    animation = null;
                });
            // Stored at once rather than when the animation finishes, so a target set
            // mid-animation starts from this target, not from the value on screen.
            item.PreviousValue = item.ChargeStageAnimation;
        }

        private static void OnColorChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ChargeBarView;

            item._stageDrawer.ForeColor = item.BarColor.ToSKColor();
            item._stageDrawer.BackColor = item.ShadowColor.ToSKColor();

            // A fully transparent CheckmarkColor falls back to ShadowColor, so the checkmark takes
            // the background color.
            if (item.CheckmarkColor.A == 0)
                item._stageDrawer.CheckColor = item.ShadowColor.ToSKColor();
            else
                item._stageDrawer.CheckColor = item.CheckmarkColor.ToSKColor();
        }

        /// <summary>
        /// Nothing here invalidates the canvas, so new sizes appear only at the next repaint, such
        /// as the next ChargeStage change.
        /// </summary>
        private static void OnSizeChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var item = bindable as ChargeBarView;
            item._stageDrawer.LineWidth = (float)item.LineWidth;
            item._stageDrawer.SmallCircleWidth = (float)item.SmallCircleWidth;
            item._stageDrawer.BigCircleWidth = (float)item.BigCircleWidth;
            item._stageDrawer.BackWidth = (float)item.ShadowWidth;
        }

        public ChargeBarView()
        {
            InitializeComponent();

            // Runs after InitializeComponent because SkCanvasView comes from the XAML; the
            // checkmark starts as ShadowColor, the same as the transparent-CheckmarkColor
            // fallback.
            _stageDrawer = new ChargeStageDrawer(SkCanvasView, () => (float)ChargeStage, BarColor.ToSKColor(),
                ShadowColor.ToSKColor(), ShadowColor.ToSKColor(), (float)LineWidth,
                (float)SmallCircleWidth, (float)BigCircleWidth, (float)ShadowWidth);
        }
    }
}
