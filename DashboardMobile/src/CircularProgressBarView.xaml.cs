using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using Xamarin.Essentials;

namespace Dashboard_Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularProgressBarView : ContentView
    {
        private ProgressDrawer _progressDrawer;
        private Circle _circle;

        public static readonly BindableProperty ProgressProperty =
            BindableProperty.Create(
                "Progress",
                typeof(double), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                null, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnProgressChanged); //Méthode pour capter le changement de la valeur


        public static readonly BindableProperty ProgressWithAnimationProperty =
            BindableProperty.Create(
            "ProgressWithAnimation",
            typeof(double), // le type de la propriété déclarée	
            typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
            null, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
            propertyChanged: OnProgressChangedAnimated);


        public static readonly BindableProperty ProgressColorProperty =
            BindableProperty.Create(
                "ProgressColor",
                typeof(Color), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                Color.White, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnColorChanged); //Méthode pour capter le changement de la valeur


        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(
                "BackgroundColor",
                typeof(Color), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                Color.Black, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnColorChanged); //Méthode pour capter le changement de la valeur



        public static readonly BindableProperty ShadowColorProperty =
            BindableProperty.Create(
                "ShadowColor",
                typeof(Color), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                null, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnColorChanged); //Méthode pour capter le changement de la valeur


        public static readonly BindableProperty BarWidthProperty =
            BindableProperty.Create(
                "BarWidth",
                typeof(double), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                30.0, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnSizeChanged); //Méthode pour capter le changement de la valeur


        public static readonly BindableProperty ShadowWidthProperty =
            BindableProperty.Create(
                "ShadowWidth",
                typeof(double), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                50.0, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnSizeChanged); //Méthode pour capter le changement de la valeur


        public static readonly BindableProperty RadiusProperty =
            BindableProperty.Create(
                "Radius",
                typeof(double), // le type de la propriété déclarée	
                typeof(CircularProgressBarView), //Le type du controle qui ajoute la propriété
                80.0, Xamarin.Forms.BindingMode.TwoWay, //La propriété se met a jour dans les 2 sens
                propertyChanged: OnRadiusChanged); //Méthode pour capter le changement de la valeur


        #region Public Properties
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        public double ProgressWithAnimation
        {
            get { return (double)GetValue(ProgressWithAnimationProperty); }
            set { SetValue(ProgressWithAnimationProperty, value); }
        }
        public double BarWidth
        {
            get { return (double)GetValue(BarWidthProperty); }
            set { SetValue(BarWidthProperty, value); }
        }

        public double ShadowWidth
        {
            get { return (double)GetValue(ShadowWidthProperty); }
            set { SetValue(ShadowWidthProperty, value); }
        }

        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        public Color ProgressColor
        {
            get { return (Color)GetValue(ProgressColorProperty); }
            set { SetValue(ProgressColorProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public Color ShadowColor
        {
            get { return (Color)GetValue(ShadowColorProperty); }
            set { SetValue(ShadowColorProperty, value); }
        }

        public bool IsAnimated { get; set; }
        #endregion

        private double PreviousProgress { get; set; }

        /// <summary>
        /// Every change to Progress only schedules a repaint; the drawer reads Progress back
        /// through its delegate when the surface paints.
        /// </summary>
        private static void OnProgressChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var c = bindable as CircularProgressBarView;
            c.SkCanvasView.InvalidateSurface();
        }

        /// <summary>
        /// Progress changes by 100 per full turn, since the drawer multiplies it by 3.6 to get
        /// degrees.
        /// </summary>
        private static void OnProgressChangedAnimated(BindableObject bindable, object oldvalue, object newvalue)
        {
            var c = bindable as CircularProgressBarView;
            // With IsAnimated false, the value is copied straight into Progress and the ring jumps
            // to it.
            if (c.IsAnimated)
            {
                double progressEnd, progressStart;

                // Values in the 96–100 band are pinned to 97, so the rounded cap does not close
                // the ring before it reaches 100.
                if (c.ProgressWithAnimation >= 100) //Si la valeur est >=100, la remplacé par 97 pour un effet de fin non sidérant.
                {
                    // When the value is exactly 100, the animation always runs 97→100, so the last
                    // step looks the same whatever the previous value was.
                    if (c.ProgressWithAnimation == 100)
                    {
                        progressStart = 97;
                        progressEnd = 100;
                    }
                    else
                    {
                        // Above 100 there is no clamping, so Progress can go past one full turn.
                        progressEnd = c.ProgressWithAnimation;
                        progressStart = c.PreviousProgress;
                    }
                }
                else if (c.ProgressWithAnimation > 97) //Si la valeur est >97 on lui donne la valeur 97 pour un effet de fin non sidérant .
                {
                    // When coming down from 100 or more, the animation eases back to 97 instead of
                    // to the given value.
                    if (c.PreviousProgress >= 100)
                    {
                        progressStart = 100;
                        progressEnd = 97;
                    }
                    else
                    {
                        progressStart = 97;
                        progressEnd = 97;
                    }
                }

                else if (c.ProgressWithAnimation >96) //cas entre 97 96
                {
                    // When coming down into the 96–97 band, the ring holds at 97; when going up,
                    // it animates normally to the exact value.
                    if (c.PreviousProgress > c.ProgressWithAnimation)//"Si on vient du dessus
                    {
                        progressStart = 97;
                        progressEnd = 97;
                    }
                    else
                    {
                        progressEnd = c.ProgressWithAnimation;
                        progressStart = c.PreviousProgress;
                    }
                }
                else
                {
                    progressEnd = c.ProgressWithAnimation;
                    progressStart = c.PreviousProgress;
                }
                // Each tick writes Progress, and its change handler repaints the canvas.
                // Committing again under the same "Progress" name replaces any animation still
                // running.
                var animation = new Animation((v) => c.Progress = (float)v, progressStart, progressEnd, Easing.CubicInOut, null);
                uint length = 500; //vitesse
                // The animation runs for 500 ms at a 11 ms frame rate, so about 45 frames.
                animation.Commit(c, "Progress", 11, length, finished: (l, canceled) => { animation = null; });
            }
            else
            {
                c.Progress = c.ProgressWithAnimation;
            }
            // This is recorded after the start value is chosen, so the next change animates from
            // this target even if the animation has not finished.
            c.PreviousProgress = c.ProgressWithAnimation;
        }

        /// <summary>
        /// The three colours are always copied together. A ShadowColor with alpha 0, which includes
        /// the null default, leaves the previous shadow colour as it was.
        /// </summary>
        private static void OnColorChanged(BindableObject bind, object oldval, object newval)
        {
            var c = bind as CircularProgressBarView;
            c._progressDrawer.ProgressColor = c.ProgressColor.ToSKColor();
            c._progressDrawer.BgndColor = c.BackgroundColor.ToSKColor();
            if (c.ShadowColor.A != 0)//Opacity
            {
                c._progressDrawer.ShadowColor = c.ShadowColor.ToSKColor();
            }
        }

        /// <summary>
        /// No repaint is requested here, so new widths show only at the next repaint.
        /// </summary>
        private static void OnSizeChanged(BindableObject bind, object oldval, object newval)
        {
            var c = bind as CircularProgressBarView;
            c._progressDrawer.BarWidth = (float)c.BarWidth;
            c._progressDrawer.ShadowWidth = (float)c.ShadowWidth;
        }

        private static void OnRadiusChanged(BindableObject bind, object oldval, object newval)
        {
            var c = bind as CircularProgressBarView;
            // Radius is given in device-independent units and converted to pixels. For example, 80
            // at density 2.75 gives 220 px.
            c._circle.Radius = (float)(c.Radius * DeviceDisplay.MainDisplayInfo.Density);//Correspond à la vraie taille de l'écran ,se base sur la densité de l'écran
            c.SkCanvasView.InvalidateSurface();
        }

        public CircularProgressBarView()
        {
            InitializeComponent();
            // The starting radius is screen height in DIPs × 0.85 × 0.5 / 2. For example, a 2400
            // px screen at density 3 gives 800 × 0.2125 = 170. It is not scaled to pixels the way
            // Radius is.
            float maxsize = (float)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density * 0.85 * 0.5 / 2); //Taille du cercle
            _circle = new Circle(maxsize, w => new SKPoint(w.Width / 2f, w.Height / 2f));
            // The background colour is passed as the initial shadow colour, so the shadow blends
            // in until a ShadowColor is set.
            _progressDrawer = new ProgressDrawer(this.SkCanvasView, _circle, () => (float)Progress, (float)BarWidth, (float)ShadowWidth, this.BackgroundColor.ToSKColor(), this.ProgressColor.ToSKColor(), this.BackgroundColor.ToSKColor());


        }

        public void Invalidate()
        {
            this.SkCanvasView.InvalidateSurface();
        }

        public void SetHeighRequest(double Height)
        {
            SkCanvasView.HeightRequest = Height;
        }

        /// <summary>
        /// Unlike the Radius property, this does not repaint.
        /// </summary>
        public void SetRadius(double Radius)
        {
            _circle.Radius = (float)(Radius * DeviceDisplay.MainDisplayInfo.Density);
        }
    }
}
