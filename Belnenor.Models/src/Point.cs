/*
 * Mutable two-dimensional point with float coordinates.
 */
namespace Belnenor.Models
{
    public class Point
    {

        public float X { get; set; }
        public float Y { get; set; }

        /// <summary>
        /// Sets both coordinates to 0, which matches their default values.
        /// </summary>
        public Point()
        {
            X = 0;
            Y = 0;
        }

        public Point(float x, float y)
        {
            X = x;
            Y = y;
        }

    }
}
