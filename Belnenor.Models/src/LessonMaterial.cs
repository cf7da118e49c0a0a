/*
 * A material entry for a lesson step, with its position, quantity, text and purchase options.
 * MaterialText adds the quantity only when it is positive: Quantity 3 with Text "glue" gives "3x
 * glue", while 0 or a negative quantity gives just the text. IsEmptyMarker is true for a null or
 * empty Marker.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class LessonMaterial
    {
        public float X { get; set; }
        public float Y { get; set; }
        public int Quantity { get; set; }
        public EMaterialType Type { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public string AlternativeOptions { get; set; }
        public List<MaterialPurchaseOption> PurchaseOptions { get; set; }
		public string Marker { get; set; }

        public bool IsEmptyMarker => string.IsNullOrEmpty(Marker);

        public string MaterialText
        {
            get
            {
                if (Quantity > 0)
                {
                    return $"{Quantity}x {Text}";
                }

                return Text;
            }
        }
    }
}
