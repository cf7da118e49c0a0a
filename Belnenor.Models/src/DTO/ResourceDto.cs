/*
 * Base resource shape: a link, an integer type code and a thumbnail link.
 */
using Belnenor.Models;

namespace Belnenor.Models.DTO
{
    public class ResourceDto
    {
        public string Url { get; set; }

        public int Type { get; set; }

        public string ThumbUrl { get; set; }
    }
}
