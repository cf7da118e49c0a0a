/*
 * A resource shape given its own id and a creation time.
 */
using System;
using Belnenor.Models;

namespace Belnenor.Models.DTO
{
    public class UserProjectResourceDto : ResourceDto
    {
        public string Id { get; set; }

        public DateTime CreationDateTime { get; set; }
    }
}
