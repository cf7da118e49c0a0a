/*
 * Builds display models from model objects: an XP score with its group's presentation details, and
 * a user project resource whose fields are copied one by one.
 */
using System;
using Belnenor.Models;
using MvvmCross.ViewModels;
using Belnenor.Common;

namespace Belnenor.Core
{
    public class UserProfileXpViewModel : MvxViewModel
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Total { get; set; }

        public string Color { get; set; }

        public string ImageUrl { get; set; }

        public UserProfileXpViewModel(IFileHelper fileHelper, XpGroup xpGroup, UserXpScore userScore)
        {
            Id = xpGroup?.Id;
            // Total is always set, as X followed by the score, so a LevelScore of 3 gives X3;
            // userScore must not be null.
            Total = "X" + userScore.LevelScore.ToString();
            // Name, Color and ImageUrl stay null unless the score is positive and a group was
            // given, so a zero score shows only Id and Total.
            if (userScore.LevelScore > 0 && xpGroup != null)
            {
                Name = xpGroup.Name;
                Color = xpGroup.Color;
                // The image path is resolved by name after prefixing profile_ to the group's image
                // url.
                ImageUrl = fileHelper.PathResolverByName("profile_" + xpGroup.Image.Url);
            }
        }
    }

    public class UserProjectResourceViewModel : MvxViewModel
    {
        public string Id { get; set; }

        public string Url { get; set; }

        public string ThumbUrl { get; set; }

        public EResourceType Type { get; set; }

        public DateTime CreationDateTime { get; set; }

        public UserProjectResourceViewModel()
        { }

        public UserProjectResourceViewModel(UserProjectResource userProjectResource)
        {
            Id = userProjectResource.Id;
            Url = userProjectResource.Url;
            ThumbUrl = userProjectResource.ThumbUrl;
            Type = userProjectResource.Type;
            CreationDateTime = userProjectResource.CreationDateTime;
        }
    }
} //end of namespace
