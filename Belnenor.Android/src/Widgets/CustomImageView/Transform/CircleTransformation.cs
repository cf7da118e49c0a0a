/*
 * Crops an image to its centered square and paints it as an anti-aliased circle on a new bitmap of
 * that size, for use as a Picasso transformation; the corners outside the circle stay unpainted.
 */
using Android.Graphics;
using Java.Lang;

namespace Belnenor.Android.Widgets.CustomImageView.Transform
{
    using Math = System.Math;

    public class CircleTransformation : Object, Square.Picasso.ITransformation
    {
        public string Key()
        {
            return "circle()";
        }

        public Bitmap Transform(Bitmap source)
        {
            int size = Math.Min(source.Width, source.Height);

            // The offsets center the crop on the longer side: a 300x200 source gives size 200, x
            // 50 and y 0.
            int x = (source.Width - size) / 2;
            int y = (source.Height - size) / 2;

            Bitmap squaredBitmap = Bitmap.CreateBitmap(source, x, y, size, size);
            if (squaredBitmap != source)
            {
                source.Recycle();
            }

            // The config is read from the square copy, as the source may have been recycled.
            Bitmap bitmap = Bitmap.CreateBitmap(size, size, squaredBitmap.GetConfig());

            Canvas canvas = new Canvas(bitmap);
            Paint paint = new Paint();
            BitmapShader shader = new BitmapShader(squaredBitmap,
                BitmapShader.TileMode.Clamp, BitmapShader.TileMode.Clamp);
            paint.SetShader(shader);
            paint.AntiAlias = true;

            float r = size / 2f;
            canvas.DrawCircle(r, r, r, paint);
            // The source is recycled either here or above, whichever object holds it, so only the
            // returned circle bitmap stays live.
            squaredBitmap.Recycle();
            return bitmap;
        }

        string Square.Picasso.ITransformation.Key
        {
            get { return "circle()"; }
        }
    }
}
