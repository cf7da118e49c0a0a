/*
 * Rebuilds its children from a list of course-map view models each time ItemsSource is set. When a
 * template id is known and the list is not null, old bindings and views are dropped, then each
 * item gets a bound view inflated from the template, configured by its MapItemType and added in
 * list order. Configuration sets the child's Position and the alignment, stamp side, placeholder,
 * mask and width of parts inside the template. Removal and disposal clear bindings the same way as
 * in MvxCoordinateLayout.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading.Views;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.CourseMap;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using MvvmCross.Binding.Attributes;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Generic;

namespace Belnenor.Android.Widgets.Mvx
{
    public class MvxDefaultCourseMapLayout : DefaultCourseMapLayout, IMvxViewGroup
    {
        private readonly IMvxAndroidBindingContext bindingContext;
        private int itemTemplateId;
        private List<DefaultCourseMapItemViewModel> itemsSource;

        public List<MvxViewItem> Bindings { get; }

        public MvxDefaultCourseMapLayout(
            Context context, IAttributeSet attrs) : base(context, attrs)
        {
            itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            bindingContext = MvxAndroidBindingContextHelpers.Current();
            Bindings = new List<MvxViewItem>();
        }

        [MvxSetToNullAfterBinding]
        public List<DefaultCourseMapItemViewModel> ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                ReinflateChilds();
            }
        }

        /// <summary>
        /// Setting the id does not rebuild; it takes effect the next time ItemsSource is set.
        /// </summary>
        public int ItemTemplateId
        {
            get => itemTemplateId;
            set => itemTemplateId = value;
        }

        public override void OnViewRemoved(View child)
        {
            base.OnViewRemoved(child);
            this.RemoveChildBinding(child);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.RemoveAllBindings();
            base.Dispose(disposing);
        }

        private void ReinflateChilds()
        {
            // With no template or no list, the existing children and bindings stay as they are.
            if (itemTemplateId != 0 && itemsSource != null)
            {
                ResetPreviousViews();
                foreach (var item in itemsSource)
                {
                    var viewItem = new MvxViewItem(Context, bindingContext.LayoutInflaterHolder, item, itemTemplateId, this);
                    this.AddBinding(viewItem);
                    PrepareView(viewItem.View, item);
                    AddView(viewItem.View);
                }
            }
        }

        /// <summary>
        /// Bindings are cleared first, so the OnViewRemoved calls that RemoveAllViews triggers find
        /// nothing left to clear.
        /// </summary>
        private void ResetPreviousViews()
        {
            this.RemoveAllBindings();
            RemoveAllViews();
        }

        /// <summary>
        /// The template must hold views with ids itemArea, stamp, stampIcon and disabledIcon, and
        /// its root params must be DefaultCourseMapLayoutParams; Position takes the integer value
        /// of MapItemType. For a Right item, itemArea and stamp align right, with placeholder
        /// banner_reverse and mask left_mask. For Middle, itemArea is centred and widened to match
        /// its parent, the stamp sits left, with banner and right_mask.
        /// </summary>
        private void PrepareView(View view, DefaultCourseMapItemViewModel item)
        {
            (view.LayoutParameters as DefaultCourseMapLayoutParams).Position = (int)item.MapItemType;

            // Each listed id gets the alignment rule; only itemArea is listed.
            var ids = new int[] {Resource.Id.itemArea };
            foreach (var id in ids)
            {
                // Left aligns left, Right aligns right and Middle is centred, as GetLayoutRule
                // maps them.
                AlignCellChild(view.FindViewById(id), item.MapItemType);
            }

            SetStamp(view, item);
            SetHolderImage(view, item);
            SetDisabledImage(view, item);
            SetMiddleCase(view, item);
        }

        /// <summary>
        /// Runs after alignment, so a Middle item's itemArea ends up both centred and as wide as
        /// its parent.
        /// </summary>
        private void SetMiddleCase(View view, DefaultCourseMapItemViewModel item)
        {
            if (item.MapItemType == EMapItemType.Middle)
            {
                var baseContainer = view.FindViewById(Resource.Id.itemArea);
                var layoutParams = (RelativeLayout.LayoutParams)baseContainer.LayoutParameters;
                layoutParams.Width = ViewGroup.LayoutParams.MatchParent;
                // Assigning the params back makes the view request a new layout.
                baseContainer.LayoutParameters = layoutParams;
            }
        }

        private void SetStamp(View view, DefaultCourseMapItemViewModel item)
        {
            var stampContainer = view.FindViewById(Resource.Id.stamp);
            // The stamp sits on the right only for Right items; Left and Middle put it on the
            // left.
            var alignRule = item.MapItemType == EMapItemType.Right ? LayoutRules.AlignParentRight : LayoutRules.AlignParentLeft;
            (stampContainer.LayoutParameters as RelativeLayout.LayoutParams).AddRule(alignRule);
        }

        private void SetHolderImage(View view, DefaultCourseMapItemViewModel item)
        {
            var stampIcon = view.FindViewById<AppImageView>(Resource.Id.stampIcon);

            // Banner is the default, so Middle and any other type get it.
            int holderResId = Resource.Drawable.banner;
            if (item.MapItemType == EMapItemType.Right)
            {
                holderResId = Resource.Drawable.banner_reverse;
            }
            else if (item.MapItemType == EMapItemType.Left)
            {
                holderResId = Resource.Drawable.bubble;
            }
            stampIcon.Placeholder = holderResId;
        }
        private void SetDisabledImage(View view, DefaultCourseMapItemViewModel item)
        {
            var stampIcon = view.FindViewById<ImageView>(Resource.Id.disabledIcon);

            // Right mask is the default, so Middle and any other type get it.
            int holderResId = Resource.Drawable.right_mask;
            if (item.MapItemType == EMapItemType.Right)
            {
                holderResId = Resource.Drawable.left_mask;
            }
            else if (item.MapItemType == EMapItemType.Left)
            {
                holderResId = Resource.Drawable.bubble_mask;
            }
            stampIcon.SetImageResource(holderResId);
        }

        /// <summary>
        /// The hard cast throws for params of another type; null params are skipped.
        /// </summary>
        private void AlignCellChild(View view, EMapItemType itemType)
        {
            var rules = (RelativeLayout.LayoutParams)view.LayoutParameters;
            if (rules != null)
            {
                rules.AddRule(GetLayoutRule(itemType));
            }
        }

        /// <summary>
        /// Left is the fallback, so any type other than Right and Middle aligns left.
        /// </summary>
        private LayoutRules GetLayoutRule(EMapItemType itemType)
        {
            var alignRule = LayoutRules.AlignParentLeft;

            if (itemType == EMapItemType.Right)
            {
                alignRule = LayoutRules.AlignParentRight;
            }
            else if (itemType == EMapItemType.Middle)
            {
                alignRule = LayoutRules.CenterInParent;
            }
            return alignRule;
        }
    }
}
