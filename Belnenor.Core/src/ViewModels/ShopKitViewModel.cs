/*
 * Presents a purchasable shop kit. The constructor takes a default course name from the user's
 * current course. SetKitData then loads a kit by id through ICoursesData and copies its fields and
 * images into properties. The price and title properties build display text from those values and
 * localized strings. The order command opens PurchaseUrl in the platform web browser. SetKitData
 * must run before these have kit values to show.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Belnenor.Core.Data;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using MvvmCross.Plugin.WebBrowser;

namespace Belnenor.Core.ViewModels
{
    public class ShopKitViewModel : TranslatableViewModel
    {
        private readonly ICoursesData coursesData;
        public string Name { get; set; }
        public string Description { get; set; }
        public IList<ShopKitImageViewModel> Images { get; set; }
        public decimal Price { get; set; }
        public string PurchaseUrl { get; set; }
        public string CourseName { get; set; }
        public string CustomTitle { get; set; }
        /// <summary>
        /// Only a strictly positive price counts; zero or negative gives false.
        /// </summary>
        public bool IsPriceExists
        {
            get
            {
                return Price > decimal.Zero;
            }
        }

        public ShopKitViewModel(ICoursesData coursesData, IUserState userState)
        {
            // Starts empty, so CourseKitTitle falls back to the course name or kit name unless
            // SetKitData supplies a custom title.
            this.CustomTitle = string.Empty;
            this.coursesData = coursesData;
            CourseData currentCourse = userState.GetCurrentCourseData();
            if (currentCourse != null)
            {
                this.CourseName = currentCourse.CourseName;
            }
        }

        /// <summary>
        /// An empty courseName keeps the constructor's course name. An unknown kitId gives a null
        /// kit, which leaves every kit field unchanged, although CourseName may still be replaced.
        /// </summary>
        public void SetKitData(string kitId, string courseName = "", string customTitle = "")
        {
            Kit kit = this.coursesData.GetKitById(kitId);


            if (!string.IsNullOrEmpty(courseName))
            {
                this.CourseName = courseName;
            }

            if (kit != null)
            {
                this.Name = kit.Name;
                this.Description = kit.Description;
                this.Price = kit.Price;
                this.PurchaseUrl = kit.PurchaseUrl;
                this.CustomTitle = customTitle;
                // Rebuilt on each successful load, so a kit with null Images yields an empty list
                // rather than null.
                this.Images = new List<ShopKitImageViewModel>();
                if (kit.Images != null)
                {
                    foreach (var img in kit.Images)
                    {
                        this.Images.Add(new ShopKitImageViewModel(img));
                    }
                }
            }
        }

        public string PriceText
        {
            get
            {
                // "##.00" always shows two decimals but drops a leading zero, so 5.5 gives "5.50"
                // and 0.5 gives ".50". The "$" before it is literal text.
                return $"{GetText("price")}: ${Price.ToString("##.00")}";
            }
        }

        public string CourseKitTitle
        {
            // Order: a non-empty CustomTitle first, then Name when no course name is set,
            // otherwise for example "Robotics" followed by the localized "kit" text.
            get
            {
                if (!string.IsNullOrEmpty(CustomTitle))
                {
                    return CustomTitle;
                }
                else if (string.IsNullOrEmpty(CourseName))
                {
                    return Name;
                }

                return $"{CourseName} {GetText("kit")}";
            }
        }

        public ICommand OrderKitClick
        {
            get
            {
                // A new command object is created on every read of this property.
                return new MvxCommand(() =>
                {
                    this.OpenOrderUrl();
                });
            }
        }

        public void OpenOrderUrl()
        {
            // The browser service is resolved from the IoC container at call time.
            var webbrowserTask = Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>();
            webbrowserTask.ShowWebPage(PurchaseUrl);
        }
    }
}
