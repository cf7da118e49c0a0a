/*
 * One tip's text and its accompanying resource, listed in PositionTip.TipData.
 */
namespace Belnenor.Models
{
    public class TipData
    {
        public string TipText { get; set; }
        public Resource TipResource { get; set; }
    }
}
