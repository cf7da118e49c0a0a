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
        /// Copies Url and ThumbUrl only; Type is left at its default value.
        /// </summary>
        public Resource(Resource resource)
        {
            this.Url = resource.Url;
            this.ThumbUrl = resource.ThumbUrl;
        }
    }
}
