// Stand-in for SkiaSharp.Views.Forms (not served by NuGet for net10.0): the canvas view, its paint
// event and the colour conversion that the app calls. InvalidateSurface draws for real on an SKSurface
// of the view's size in pixels (as on Android: one canvas pixel per display pixel) and keeps the last
// image, so that the phone can save it.
using System;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>The image of the last paint, or null before the view is painted.</summary>
        public SKImage LastImage { get; private set; }

        public void InvalidateSurface()
        {
            double scale = Device.Info?.ScalingFactor ?? 1;
            int width = (int)Math.Ceiling(Width * scale), height = (int)Math.Ceiling(Height * scale);
            if (width <= 0 || height <= 0)
                return;
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
                LastImage?.Dispose();
                LastImage = surface.Snapshot();
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color) =>
            new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
