/*
 * Presents one navigation entry that may point to a course. The constructor takes titles,
 * description, subtitle, image and the kits named by the item's CourseKits from the navigation
 * item. When a course is given, it fills any of those text and image values that are empty from
 * the course. It also takes the lesson count, coming-soon state, access-code need and offline
 * availability from the course. Without a course, the entry is not coming soon, needs no access
 * code and stays available. The access, first-load and start-button properties query user data,
 * settings and data mode on every read.
 */
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belnenor.Core
{
    public class NavigationItemViewModel : TranslatableViewModel
    {
        private string id;
        private string parentId;
        private string courseId;
        private string title;
        private string alternativeTitle;
        private string subtitle;
        private int lessonsNumber;
        private bool isComingSoon;
        private string description;
        private string backgroundImageUrl;

        private bool isAccessCodeRequired;
        private string accessCodeBuyKitUrl;

        private bool isAvailable;

        private IList<Kit> courseKits;

        private readonly IUserData userData;
        private readonly IUserSettingsProvider userSettings;
        private readonly ICoursesData coursesData;
        private readonly IDataModeManager dataModeManager;

        public IList<CourseKitViewModel> Kits { get; set; }


        public NavigationItemViewModel(DefaultCourseNavigationItem item, Course course, IUserData userData, IUserSettingsProvider userSettings, ICoursesData coursesData, IDataModeManager dataModeManager)
        {
            this.userData = userData;
            this.userSettings = userSettings;
            this.coursesData = coursesData;
            this.dataModeManager = dataModeManager;
            this.id = item.ItemId;
            this.parentId = item.ParentId;
            this.courseId = item.CourseId;
            this.title = item.Title;
            this.alternativeTitle = item.AlternativeTitle;
            this.description = item.Description;
            this.subtitle = item.Subtitle;
            // item.Image must be non-null, or construction throws; only course.Image is
            // null-checked below.
            this.backgroundImageUrl = item.Image.Url;
            // These defaults stand whenever no course is supplied.
            this.isAccessCodeRequired = false;
            this.isComingSoon = false;
            this.lessonsNumber = 0;
            isAvailable = true;

            // Kits are looked up from the item's own CourseKits, not from the course.
            this.courseKits = coursesData.GetKits(item.CourseKits);
            Kits = new List<CourseKitViewModel>();
            if (this.courseKits != null)
            {
                foreach (var kit in this.courseKits)
                {
                    if (!string.IsNullOrEmpty(kit.SmallImageUrl))
                    {
                        // TopTitle is read before the course fallbacks below fill empty titles.
                        // Kit course names therefore use only the item's own titles and can be
                        // null or empty when the item has none. Moving this loop after the
                        // fallbacks would change them.
                        Kits.Add(new CourseKitViewModel(kit, TopTitle));
                    }
                }
            }

            if (course != null)
            {
                // The course only fills gaps: a non-empty value from the navigation item always
                // wins over the course's value.
                if(string.IsNullOrEmpty(this.backgroundImageUrl) && course.Image != null)
                {
                    this.backgroundImageUrl = course.Image.Url;
                }

                if (string.IsNullOrEmpty(this.title))
                {
                    this.title = course.Name;
                }

                if (string.IsNullOrEmpty(this.alternativeTitle))
                {
                    this.alternativeTitle = course.AlternativeName;
                }

                if (string.IsNullOrEmpty(this.subtitle))
                {
                    this.subtitle = course.AlternativeSubtitle;
                }

                this.isComingSoon = course.LessonsNumber == 0;
                this.lessonsNumber = course.LessonsNumber;

                if (course.AccessData != null && course.AccessData.IsAccessCodeRequired)
                {
                    this.isAccessCodeRequired = true;
                    accessCodeBuyKitUrl = course.AccessData.BuyKitUrl;
                }

                // Offline availability is looked up by the item's CourseId, not course.Id, and is
                // checked only when a course is given.
                if (dataModeManager.IsOfflineMode)
                {
                    isAvailable = dataModeManager.IsOfflineCourseAvailable(courseId);
                    if (isComingSoon)
                    {
                        isAvailable = true;
                    }
                }
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        public string ParentId
        {
            get
            {
                return parentId;
            }
        }

        public string CourseId
        {
            get
            {
                return courseId;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
        }

        public string AlternativeTitle
        {
            get
            {
                return alternativeTitle;
            }
        }

        /// <summary>
        /// Prefers the alternative title. Example: Title "Intro" with AlternativeTitle "Start here"
        /// gives "Start here", and an empty AlternativeTitle gives "Intro".
        /// </summary>
        public string TopTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(AlternativeTitle))
                {
                    return AlternativeTitle;
                }
                return Title;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public string BackgroundImageUrl
        {
            get
            {
                return backgroundImageUrl;
            }
        }


        public bool IsComingSoon
        {
            get
            {
                return isComingSoon;
            }
        }

        public bool IsStartButtonEnabled
        {
            get
            {
                return !isComingSoon;
            }
        }

        /// <summary>
        /// Without a course, lessonsNumber stays 0, so an item with no subtitle shows the
        /// "comingSoon" text even though IsComingSoon is false.
        /// </summary>
        public string Subtitle
        {
            get
            {
                if (!string.IsNullOrEmpty(this.subtitle))
                {
                    return this.subtitle;
                }
                else if (this.lessonsNumber > 0)
                {
                    return this.lessonsNumber.ToString() + " " + GetText("projects");
                }
                else
                {
                    return GetText("comingSoon");
                }
            }
        }

        public string KitsTitleText
        {
            get
            {
                return GetText("kits");
            }
        }

        public string PressStartText
        {
            get
            {
                if (IsAccessRequired)
                {
                    return GetText("pressToStart");
                }
                else
                {
                    return GetText("pressToStart");
                }
            }
        }

        public string NotAvailableOfflineText
        {
            get
            {
                return GetText("offlineNotAvailalbe");
            }
        }

        /// <summary>
        /// Checks the user's purchases against the item's CourseId. isAccessCodeRequired can only
        /// be true when a course whose AccessData requires a code was supplied.
        /// </summary>
        public bool IsAccessRequired
        {
            get
            {
                if(!isAccessCodeRequired)
                {
                    return false;
                }

                var user = userData.GetUser();
                if(user == null)
                {
                    return false;
                }

                if(user.PurchasedCourses != null && user.PurchasedCourses.Contains(this.CourseId))
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }
        }

        public string CourseAccessBuyKitUrl
        {
            get
            {
                return accessCodeBuyKitUrl;
            }
        }

        public bool IsNoAccessRequired
        {
            get
            {
                return !IsAccessRequired;
            }
        }

        /// <summary>
        /// Reads as zero when Kits has been set to null through its public setter.
        /// </summary>
        public int KitsCount
        {
            get
            {
                if (this.Kits != null)
                {
                    return this.Kits.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool HasKits
        {
            get
            {
                return this.KitsCount == 0 ? false : true;
            }
        }

        /// <summary>
        /// A missing or empty setting counts as first load. Any value other than "True" or "False"
        /// in any letter case makes Convert.ToBoolean throw FormatException.
        /// </summary>
        public bool IsFirstLoad
        {
            get
            {
                var firstLoad = userSettings.LoadSetting(EUserSetting.AppFirstLoad);
                if(string.IsNullOrEmpty(firstLoad) || Convert.ToBoolean(firstLoad))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The first match wins. Offline mode or coming soon hides the button, and an access code
        /// still needed shows it. Otherwise the button is shown only on first load. Without a
        /// course, only offline mode and first load decide the result.
        /// </summary>
        public bool IsHideStartButton
        {
            get
            {
                if(this.dataModeManager.IsOfflineMode)
                {
                    return true;
                }

                if(IsComingSoon)
                {
                    return true;
                }

                if(IsAccessRequired)
                {
                    return false;
                }

                if(IsFirstLoad)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
