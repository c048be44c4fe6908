/*
 * Paints a progress ring on a SkiaSharp canvas view, subscribing to its PaintSurface event when
 * constructed. Each paint draws a full background ring, then a shadow arc, then the progress arc
 * on top, all from the top clockwise. It reads progress through the callback and the public
 * fields, so their changes show on the next repaint.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile
{
    public class ProgressDrawer
    {
        Circle _circle;
        Func<float> _progress;
        public float BarWidth;
        public float ShadowWidth;
        public SKColor BgndColor;
        public SKColor ProgressColor;
        public SKColor ShadowColor;

        public ProgressDrawer(SKCanvasView canvas, Circle circle, Func<float> progress, float width, float shadowWidth, SKColor backgroundColor, SKColor progressColor, SKColor shadowColor)
        {
            _circle = circle;
            _progress = progress;
            BarWidth = width;
            ShadowWidth = shadowWidth;
            BgndColor = backgroundColor;
            ShadowColor = shadowColor;
            ProgressColor = progressColor;
            canvas.PaintSurface += Canvas_PaintSurface;
        }

        void Canvas_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            _circle.CalculateCenter(args.Info);
            var canvas = args.Surface.Canvas;

            canvas.Clear();

            // Widths multiply the circle's diameter, so a 200-wide rect with BarWidth 0.1 gives a
            // 20-pixel stroke.
            float size = _circle.Rect.Width * BarWidth;
            float shadowsize = _circle.Rect.Width * ShadowWidth;
            // Insets by size/1.8 per side (about 11.1 for a 20-pixel stroke), which is more than
            // the half-stroke of 10, so the bar stays inside the circle.
            var rect = SKRect.Inflate(_circle.Rect, -(float)(size / 1.8), -(float)(size / 1.8));

            DrawArc(canvas, rect, 360, size, BgndColor);
            // Progress is treated as a percentage, so 50 sweeps 180 degrees.
            DrawArc(canvas, rect, _progress.Invoke() * 3.6f, shadowsize, ShadowColor);
            DrawArc(canvas, rect, _progress.Invoke() * 3.6f, size, ProgressColor);
        }
        void DrawArc(SKCanvas canvas, SKRect rect, float angle, float strokewidth, SKColor color)
        {
            canvas.DrawArc(rect, 270, angle, false,
                         new SKPaint
                         {
                             StrokeWidth = strokewidth,
                             Color = color,
                             IsStroke = true,
                             IsAntialias = true,
                             StrokeCap = SKStrokeCap.Round
                         });
        }
    }
}
