/*
 * Stores a radius and a center that a supplied function recomputes from the canvas image info, and
 * exposes the square bounding rectangle around them.
 */
using System;
using SkiaSharp;

namespace Dashboard_Mobile
{
    public class Circle
    {
        private readonly Func<SKImageInfo, SKPoint> _centerfunc;

        public Circle(float radius, Func<SKImageInfo, SKPoint> centerfunc)
        {
            _centerfunc = centerfunc;
            Radius = radius;
        }
        public SKPoint Center { get; set; }

        public float Radius { get; set; }

        public SKRect Rect
        {
            get
            {
                return new SKRect(Center.X - Radius, Center.Y - Radius,
                                  Center.X + Radius, Center.Y + Radius);
            }
        }

        /// <summary>
        /// Call this before reading Rect on each paint, because Center stays at its default value
        /// until then.
        /// </summary>
        public void CalculateCenter(SKImageInfo argsInfo)
        {
            Center = _centerfunc(argsInfo);
        }
    }
}
