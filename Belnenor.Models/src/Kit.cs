/*
 * Purchasable kit with a name, description, price, small image, further image URLs and a purchase
 * link.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class Kit
    {

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The decimal type keeps prices exact, without binary floating-point rounding.
        /// </summary>
        public decimal Price { get; set; }
        public string SmallImageUrl { get; set; }
        public IList<string> Images { get; set; }
        public string PurchaseUrl { get; set; }

    }
}
