/*
 * A user's project: owner, name, attached resources, comment count, creation time, an integer type
 * code and a list of string data.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class UserProjectDto
    {
        public string Id { get; set; }

        public string UserId { get; set; }

        public string Name { get; set; }

        public IList<UserProjectResourceDto> Resources { get; set; }

        public int CommentsNumber { get; set; }

        public DateTime CreationDateTime { get; set; }

        public int UserProjectType { get; set; }

        public IList<string> ProjectData { get; set; }
    }
}
