// Stand-in for Android.Graphics: BitmapFactory decodes a drawable of the app into a Bitmap (its size read
// from the PNG header).
using System;
using System.Buffers.Binary;
using System.IO;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            byte[] png = File.ReadAllBytes(res.GetDrawableFile(id));
            // The IHDR chunk follows the 8-byte signature and its own 8-byte header: width, then height.
            return new Bitmap(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        }
    }
}
