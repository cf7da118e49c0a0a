/*
 * Pan gesture directions with explicit values; Undefined is zero, the default.
 */
namespace Belnenor.Models
{
	public enum PanGestureDirection
	{
        Undefined = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4
	}
}
