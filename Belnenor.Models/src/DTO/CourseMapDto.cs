/*
 * Base course map type that ties a map Id to a CourseId.
 */
using System;

namespace Belnenor.Models.DTO
{
    public class CourseMapDto
    {
        public string Id { get; set; }
        public string CourseId { get; set; }

        public CourseMapDto()
        {
            // Each new map gets a fresh random GUID string as its Id.
            Id = Guid.NewGuid().ToString();
        }

    }
}
