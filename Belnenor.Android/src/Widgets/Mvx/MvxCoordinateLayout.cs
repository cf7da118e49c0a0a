/*
 * Adds MvvmCross binding to CoordinateLayout: Add inflates the item template under a binding
 * context whose data is the given object, records the pair in Bindings and places the view at the
 * given coordinates. Removing a child clears and drops its binding, and disposing clears them all.
 * The template id comes from the XML attributes, and the binding context is the one current at
 * construction.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.Lesson;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Generic;
using System.Linq;

namespace Belnenor.Android.Widgets.Mvx
{
    public class MvxCoordinateLayout : CoordinateLayout, IMvxViewGroup
    {
        private readonly IMvxAndroidBindingContext bindingContext;
        private int itemTemplateId;
        public List<MvxViewItem> Bindings { get; }

        public MvxCoordinateLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            bindingContext = MvxAndroidBindingContextHelpers.Current();
            Bindings = new List<MvxViewItem>();
        }

        public View Add(object item, float x,float y)
        {
            return this.Add(item, UIHelper.ConvertToInt(x), UIHelper.ConvertToInt(y));
        }

        public View Add(object item, int x, int y)
        {
            var viewItem = new MvxViewItem(Context, bindingContext.LayoutInflaterHolder, item, itemTemplateId, this);
            this.AddBinding(viewItem);
            AddViewWithCoordinates(viewItem.View, x, y);
            return viewItem.View;
        }

        /// <summary>
        /// Matches by reference; gives null when the object was never added, and SingleOrDefault
        /// throws if the same object was added twice.
        /// </summary>
        public View GetViewFor(object dataObject)
        {
            return Bindings.SingleOrDefault(binding => binding.DataObject == dataObject)?.View;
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
    }
}
