/*
 * Tooltip directions in clockwise order from Top, starting at zero.
 */
namespace Belnenor.Models
{
    public enum ToolTipDirection
    {
        Top,
        Right,
        Bottom,
        Left
    }
}
