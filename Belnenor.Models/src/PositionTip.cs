/*
 * A rectangular tip region on a lesson step, with position and size in floats, a list of tip
 * contents, an image, a link and an IsOpened flag. It has both an ETipType Type and a separate int
 * TipType.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class PositionTip
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public List<TipData> TipData { get; set; }
		public ETipType Type { get; set; }
		public int TipType { get; set; }
        public string ImageUrl { get; set; }
        public string Url { get; set; }
        public bool IsOpened { get; set; }
    }
}
