/*
 * Presents one Course on a course card. The constructor copies the course fields and builds a
 * CourseKitViewModel for each kit of the course that has a small image. It also records whether an
 * access code is required and, in offline mode, whether the course can be opened. Text properties
 * build their strings through GetText with fixed keys. IsAccessRequired, IsFirstLoad and
 * IsHideStartButton query user data, user settings and data mode on every read, so their values
 * can change after construction while the copied course fields do not.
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
    public class CourseViewModel : TranslatableViewModel
    {
        private string id;
        private string name;
        private string alternativeName;
        private int lessonsNumber;
        private bool isComingSoon;
        private string description;
        private string alternativeSubtitle;
        private string purchaseKitUrl;
        private string backgroundImageUrl;
        private bool isPurchaseKitEnabled;
        private int hoursNumber;

        private bool isAccessCodeRequired;
        private string accessCodeBuyKitUrl;

        private IList<Kit> courseKits;
        private bool isAvailable;

        private readonly IUserData userData;
        private readonly IUserSettingsProvider userSettings;
        private readonly IDataModeManager dataModeManager;

        public IList<CourseKitViewModel> Kits { get; set; }


        public CourseViewModel(Course course, ICoursesData coursesData, IUserData userData, IUserSettingsProvider userSettings, IDataModeManager dataModeManager)
        {
            this.userData = userData;
            this.userSettings = userSettings;
            this.dataModeManager = dataModeManager;
            this.id = course.Id;
            this.name = course.Name;
            this.alternativeName = course.AlternativeName;
            this.description = course.Description;
            this.alternativeSubtitle = course.AlternativeSubtitle;
            this.lessonsNumber = course.LessonsNumber;
            this.purchaseKitUrl = course.PurchaseKitUrl;
            this.isPurchaseKitEnabled = course.IsPurchaseKitEnabled;
            // Course.Image must be non-null here, or the constructor throws
            // NullReferenceException.
            this.backgroundImageUrl = course.Image.Url;
            // A course with zero lessons counts as coming soon, which disables the start button
            // and keeps the course available in offline mode below.
            this.isComingSoon = course.LessonsNumber == 0;
            this.hoursNumber = course.HoursNumber;
            // Available by default; only the offline-mode check below can turn this off.
            isAvailable = true;

            // Kits are looked up by this course's id. A null result leaves Kits as an empty list
            // rather than null.
            this.courseKits = coursesData.GetCourseKits(id);
            Kits = new List<CourseKitViewModel>();
            if (this.courseKits != null)
            {
                foreach (var kit in this.courseKits)
                {
                    // Kits without a small image are left out, so KitsCount can be lower than the
                    // number of kits the store returns.
                    if (!string.IsNullOrEmpty(kit.SmallImageUrl))
                    {
                        var courseName = name;
                        // Example: a course with an empty Name and AlternativeName "Robots" labels
                        // each of its kits "Robots".
                        if (string.IsNullOrEmpty(courseName))
                        {
                            courseName = alternativeName;
                        }
                        Kits.Add(new CourseKitViewModel(kit, courseName));
                    }
                }
            }

            isAccessCodeRequired = false;
            // A code is required only when AccessData exists and says so; otherwise
            // accessCodeBuyKitUrl stays null.
            if (course.AccessData != null && course.AccessData.IsAccessCodeRequired)
            {
                isAccessCodeRequired = true;
                accessCodeBuyKitUrl = course.AccessData.BuyKitUrl;
            }

            // Online the course stays available. Offline it depends on whether the data mode
            // manager reports this course as available, except that coming-soon courses stay
            // available.
            if (dataModeManager.IsOfflineMode)
            {
                isAvailable = dataModeManager.IsOfflineCourseAvailable(course.Id);
                if (isComingSoon)
                {
                    isAvailable = true;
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

        public string Name
        {
            get
            {
                return name;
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

        public string PurchaseKitUrl
        {
            get
            {
                return purchaseKitUrl;
            }
        }

        public bool IsPurchaseKitEnabled
        {
            get
            {
                return this.isPurchaseKitEnabled;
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
        /// Returns the first non-empty of: the alternative subtitle, the lesson count plus the
        /// "projects" text, then the "comingSoon" text. Example: no alternative subtitle and 12
        /// lessons gives "12 " followed by the localized "projects" text.
        /// </summary>
        public string CourseSubtitle
        {
            get
            {
                if(!string.IsNullOrEmpty(this.alternativeSubtitle))
                {
                    return this.alternativeSubtitle;
                }
                else if(this.lessonsNumber > 0)
                {
                    return this.lessonsNumber.ToString() + " " + GetText("projects");
                }
                else
                {
                    return GetText("comingSoon");
                }
            }
        }

        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }
        }

        /// <summary>
        /// Example: 3 hours gives "3 " plus the localized "hoursFull" text; zero or negative hours
        /// give an empty string.
        /// </summary>
        public string CourseTimeInHours
        {
            get
            {
                if(hoursNumber > 0)
                {
                    return hoursNumber.ToString() + " " + GetText("hoursFull");
                }
                return string.Empty;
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

        /// <summary>
        /// Kits has a public setter and may be replaced with null; that case reads as zero kits.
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
        /// True only when the course needs an access code, a user is loaded, and that user's
        /// PurchasedCourses does not list this course id. Example: a code-protected course the user
        /// has bought returns false, and with no user loaded it also returns false.
        /// </summary>
        public bool IsAccessRequired
        {
            get
            {
                if (!isAccessCodeRequired)
                {
                    return false;
                }

                var user = userData.GetUser();
                if (user == null)
                {
                    return false;
                }

                if (user.PurchasedCourses != null && user.PurchasedCourses.Contains(this.id))
                {
                    return false;
                }

                return true;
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
        /// A missing or empty AppFirstLoad setting counts as first load. Any other value goes
        /// through Convert.ToBoolean, which accepts only "True" or "False" in any letter case and
        /// throws FormatException otherwise.
        /// </summary>
        public bool IsFirstLoad
        {
            get
            {
                var firstLoad = userSettings.LoadSetting(EUserSetting.AppFirstLoad);
                if (string.IsNullOrEmpty(firstLoad) || Convert.ToBoolean(firstLoad))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks run in order and the first match wins. Offline mode or a coming-soon course hides
        /// the button, and a course still needing an access code shows it. Otherwise the button is
        /// shown only on first load. Example: online, with lessons, no access needed and
        /// AppFirstLoad "False" returns true, so the button is hidden.
        /// </summary>
        public bool IsHideStartButton
        {
            get
            {
                if (this.dataModeManager.IsOfflineMode)
                {
                    return true;
                }

                if (IsComingSoon)
                {
                    return true;
                }

                if (IsAccessRequired)
                {
                    return false;
                }

                if (IsFirstLoad)
                {
                    return false;
                }

                return true;
            }
        }        
    }
}
