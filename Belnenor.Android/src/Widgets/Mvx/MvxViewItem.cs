/*
 * Pairs one data object with a view inflated from a template under a new binding context whose
 * data context is that object, so bindings in the template read from it. Extending
 * Java.Lang.Object lets the pair serve as a pager page key.
 */
using Android.Content;
using Android.Views;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Belnenor.Android.Widgets.Mvx
{
    public class MvxViewItem : Object, IMvxBindingContextOwner
    {
        public View View { get; }

        public object DataObject { get; }

        public IMvxBindingContext BindingContext { get; set; }

        public MvxViewItem(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, int templateId, ViewGroup root)
        {
            // BindingInflate works through this owner's BindingContext, so the context is created
            // first.
            BindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);

            // false leaves attaching to the caller, which adds View itself.
            View = this.BindingInflate(templateId, root, false);
            DataObject = dataContext;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                BindingContext.ClearAllBindings();
            base.Dispose(disposing);
        }
    }
}
