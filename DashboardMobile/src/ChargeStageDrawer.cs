/*
 * Paints a horizontal charge track on a SkiaSharp canvas: a line with small circles at its start,
 * one third and two thirds, ending in a larger circle with a checkmark. Each paint clears the
 * surface and draws the whole track in the background color. It then draws the foreground over it
 * up to the current stage, which is read through a delegate at paint time. Background shapes are
 * widened by a border so they show as an outline around the foreground ones. Colors and sizes are
 * read on each paint, so changes show at the next repaint.
 */
using System;
using System.Drawing;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Dashboard_Mobile
{
    public class ChargeStageDrawer
    {
        private Func<float> stage { get; set; }
        public SKColor ForeColor { get; set; }
        public SKColor BackColor { get; set; }
        public SKColor CheckColor { get; set; }
        public float LineWidth { get; set; }
        public float SmallCircleWidth { get; set; }
        public float BigCircleWidth { get; set; }
        public float BackWidth { get; set; }

        /// <summary>
        /// Applied to the big circle's radius but not to the track's vertical center, so the circle
        /// stays clear of the top edge by 5% of that distance.
        /// </summary>
        float scaledown = 0.95f;

        public ChargeStageDrawer(SKCanvasView canvas, Func<float> chargeStage, SKColor foregroundColor, SKColor backgroundColor, SKColor markColor, float barLineWidth, float barSmallCircleWidth, float barBigCircleWidth, float backgroundWidth)
        {
            stage = chargeStage;
            ForeColor = foregroundColor;
            BackColor = backgroundColor;
            CheckColor = markColor;
            LineWidth = barLineWidth;
            SmallCircleWidth = barSmallCircleWidth;
            BigCircleWidth = barBigCircleWidth;
            BackWidth = backgroundWidth;

            // Painting happens on every PaintSurface of the canvas, that is whenever it is
            // invalidated.
            canvas.PaintSurface += Canvas_PaintSurface;
        }

        private void Canvas_PaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            args.Surface.Canvas.Clear();
            DrawBackground(args.Surface.Canvas, args.Info);
            DrawLines(args.Surface.Canvas, stage, args.Info);
        }

        private void DrawBackground(SKCanvas canvas, SKImageInfo info)
        {
            // right is both the big circle's radius and the x of the first small circle, so the
            // track is inset by it at both ends; for a 300×100 canvas with BigCircleWidth 0.95,
            // right ≈ 45.1, left ≈ 254.9, canvasWidth ≈ 209.8 and canvasHeight = 47.5.
            var right = (info.Height * BigCircleWidth * scaledown) / 2;
            var left = info.Width - right;
            var canvasWidth = info.Width - right * 2;
            var canvasHeight = (info.Height * BigCircleWidth) / 2;

            // This equals right × BackWidth: with right 45.1 and BackWidth 0.15 it is about 6.8,
            // the border added on each side, turning a foreground small radius of 19.2 into 26.0
            // here.
            var backStrokeWidth = right - right * (1 - BackWidth); // Line of background
            var backSmallCircle = right * SmallCircleWidth * (1 - BackWidth) + backStrokeWidth;//Small radius of background

            SKPaint BackgroundPaintStroke = new SKPaint
            {
                Style = SKPaintStyle.StrokeAndFill,
                Color = BackColor,
                StrokeWidth = right * LineWidth + backStrokeWidth * 2
            };

            SKPaint BackgroundPaintCircles = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = BackColor,
                IsAntialias = true
            };

            canvas.DrawLine(right, canvasHeight, left, canvasHeight, BackgroundPaintStroke);
            canvas.DrawCircle(right, canvasHeight, backSmallCircle, BackgroundPaintCircles);

            var third = canvasWidth * 0.33;
            canvas.DrawCircle((float)(third) + right, canvasHeight, backSmallCircle, BackgroundPaintCircles);

            var twoThird = canvasWidth * 0.66;
            canvas.DrawCircle((float)(twoThird) + right, canvasHeight, backSmallCircle, BackgroundPaintCircles);

            // Uses the full radius right, while the foreground big circle uses right × (1 −
            // BackWidth), leaving the same border width.
            canvas.DrawCircle(left, canvasHeight, right, BackgroundPaintCircles);
        }

        private void DrawLines(SKCanvas canvas, Func<float> drawstage, SKImageInfo info)
        {
            float currentStage = drawstage();
            // Maps stage to a percentage of the track: stage 20 gives 0, stage 80 gives 99 and
            // stage 100 gives 132, which is held at 100, the right circle's centre.
            float currentPoint = currentStage * 1.65f - 33;

            var sphereRight = (info.Height * BigCircleWidth * scaledown) / 2;
            var sphereLeft = info.Width - sphereRight;
            var canvasWidth = info.Width - sphereRight * 2;
            var canvasHeight = (info.Height * BigCircleWidth) / 2;

            var backStrokeWidth = sphereRight - sphereRight * (1 - BackWidth); //Line of background
            var backSmallCircle = sphereRight * SmallCircleWidth * (1 - BackWidth);//Small radius of background

            SKPaint MainPaintStroke = new SKPaint
            {
                Style = SKPaintStyle.StrokeAndFill,
                Color = ForeColor,
                StrokeWidth = sphereRight * LineWidth
            };
            SKPaint MainPaintCircles = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = ForeColor,
                IsAntialias = true
            };
            SKPaint Checkfill = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = CheckColor,
                IsAntialias = true
            };

            float finalLinePoint;

            // With stage 50, currentPoint is 49.5, so the line ends 49.5% along canvasWidth; below
            // stage 20 the line has zero length.
            if (currentPoint < 0)
                finalLinePoint = 0;
            else
                finalLinePoint = (float)(canvasWidth * (Math.Min(currentPoint, 100f) / 100f));

            // Turns the offset along the track into a canvas x, since the track starts at
            // sphereRight.
            finalLinePoint += sphereRight;

            canvas.DrawLine(sphereRight, canvasHeight, finalLinePoint, canvasHeight, MainPaintStroke);

            if (currentStage >= 20) //left circle
                canvas.DrawCircle(sphereRight, canvasHeight, sphereRight * SmallCircleWidth * (1 - BackWidth), MainPaintCircles);

            // Stages 40 and 60 map to 33 and 66 percent, the same fractions that place the second
            // and third circles, so each circle fills just as the line reaches it.
            if (currentStage >= 40) // second circle
            {
                var third = canvasWidth * 0.33;
                canvas.DrawCircle((float)(third) + sphereRight, canvasHeight, sphereRight * SmallCircleWidth * (1 - BackWidth), MainPaintCircles);
            }

            if (currentStage >= 60) //third circle 
            {
                var twoThird = canvasWidth * 0.66;
                canvas.DrawCircle((float)(twoThird) + sphereRight, canvasHeight, sphereRight * SmallCircleWidth * (1 - BackWidth), MainPaintCircles);
            }

            // At stage 80 the line reaches 99 percent, and the foreground big circle covers its
            // end.
            if (currentStage >= 80) //right circle
            {
                canvas.DrawCircle(sphereLeft, canvasHeight, sphereRight * (1 - BackWidth), MainPaintCircles);

                var pathOk = new SKPath();
                var size = 0.6f;

                // The six points are offsets from the big circle's center scaled by its foreground
                // radius times size, so none lies beyond about 0.85 of that radius and the mark
                // stays inside the circle.
                var p1x = sphereLeft - sphereRight * (1 - BackWidth) * size;
                var p1y = canvasHeight - sphereRight * (1 - BackWidth) * 0.4707f * size;

                var p2x = sphereLeft - sphereRight * (1 - BackWidth) * 0.28924f * size;
                var p2y = canvasHeight + sphereRight * (1 - BackWidth) * 0.19005f * size;

                var p3x = sphereLeft + sphereRight * (1 - BackWidth) * size;
                var p3y = canvasHeight - sphereRight * (1 - BackWidth) * size;

                var p4x = sphereLeft + sphereRight * (1 - BackWidth) * size;
                var p4y = canvasHeight - sphereRight * (1 - BackWidth) * 0.19005f * size;

                var p5x = sphereLeft - sphereRight * (1 - BackWidth) * 0.28924f * size;
                var p5y = canvasHeight + sphereRight * (1 - BackWidth) * size;

                var p6x = sphereLeft - sphereRight * (1 - BackWidth) * size;
                var p6y = canvasHeight + sphereRight * (1 - BackWidth) * 0.33925f * size;

                pathOk.MoveTo(p1x, p1y);
                pathOk.LineTo(p2x, p2y);
                pathOk.LineTo(p3x, p3y);
                pathOk.LineTo(p4x, p4y);
                pathOk.LineTo(p5x, p5y);
                pathOk.LineTo(p6x, p6y);
                pathOk.Close();

                // CheckColor is ShadowColor unless CheckmarkColor has non-zero alpha, in which
                // case the mark reads as a cut-out in the background color.
                canvas.DrawPath(pathOk, Checkfill);
            }
        }
    }
}
