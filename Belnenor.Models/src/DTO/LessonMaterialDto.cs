/*
 * Two plain data shapes: a positioned lesson material entry with a list of purchase options, each
 * a link with a description.
 */
using Belnenor.Models;
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class LessonMaterialDto
    {
        public float X { get; set; }

        public float Y { get; set; }

        public int Type { get; set; }

        public int Quantity { get; set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public string AlternativeOptions { get; set; }

        /// <summary>
        /// Nothing here initializes this list, so it starts null.
        /// </summary>
        public IList<MaterialPurchaseOptionDto> PurchaseOptions { get; set; }
    }

    public class MaterialPurchaseOptionDto
    {
        public string Url { get; set; }

        public string Description { get; set; }
    }
}
