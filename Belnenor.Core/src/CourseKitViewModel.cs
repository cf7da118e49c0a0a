/*
 * Flattens a Kit into bindable properties together with a course name chosen by the caller. Values
 * are copied once in the constructor, so later changes to the Kit are not seen, and a null kit
 * throws NullReferenceException.
 */
using Belnenor.Core.ViewModels;
using Belnenor.Models;

namespace Belnenor.Core
{
    public class CourseKitViewModel : TranslatableViewModel
    {
        public CourseKitViewModel(Kit kit, string courseName)
        {
            Id = kit.Id;
            Name = kit.Name;
            Price = kit.Price;
            SmallImageUrl = kit.SmallImageUrl;
            CourseName = courseName;
            Description = kit.Description;
            PurchaseUrl = kit.PurchaseUrl;
        }

        public string Id { get; set; }

        public string CourseName { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public string SmallImageUrl { get; set; }

        public string Description { get; set; }

        public string PurchaseUrl { get; set; }
    }
}
