/*
 * Describes one resource by its URL, thumbnail URL and type, and can be built empty or as a
 * field-by-field copy of another.
 */
namespace Belnenor.Models
{
    public class Resource
    {
        public string Url { get; set; }
        public string ThumbUrl { get; set; }
        public EResourceType Type { get; set; }

        public Resource()
        {

        }

        /// <summary>
        /// Copies Url, ThumbUrl and Type.
        /// </summary>
        public Resource(Resource resource)
        {
            // A null argument throws NullReferenceException here.
            this.Url = resource.Url;
            this.ThumbUrl = resource.ThumbUrl;
            this.Type = resource.Type;
        }
    }
}
