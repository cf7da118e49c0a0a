/*
 * Resource extended with its own Id and a creation time.
 */
using System;

namespace Belnenor.Models
{
    public class UserProjectResource : Resource
    {
        public DateTime CreationDateTime { get; set; }
        public string Id { get; set; }
    }
}
