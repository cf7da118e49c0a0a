using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Belnenor.Android.Widgets.Mvx;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Belnenor.Android.Widgets.SlidingPopup
{
    /// <summary>
    /// Popup over the current screen, inflated from a layout bound to the object it is given, which
    /// need not be a view model. Show opens it on the activity of the given context.
    /// </summary>
    public class MvxSlidingPopupFragment : MvxDialogFragment
    {
        private readonly Context context;
        private readonly int layoutResId;
        private readonly object sourceObject;
        private MvxViewItem viewItem;

        public MvxSlidingPopupFragment(Context context, int layoutResId, object sourceObject)
        {
            this.context = context;
            this.layoutResId = layoutResId;
            this.sourceObject = sourceObject;
        }

        public void Show()
        {
            Show(((FragmentActivity)context).SupportFragmentManager, GetType().Name);
        }

        public void ClosePopup()
        {
            OnClosePopup();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            viewItem = new MvxViewItem(context, new MvxSimpleLayoutInflaterHolder(inflater), sourceObject, layoutResId, container);
            return viewItem.View;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitUI(view);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            viewItem?.ClearAllBindings();
        }

        /// <summary>
        /// Called once the popup's view exists; subclasses find their views here.
        /// </summary>
        protected virtual void InitUI(View view)
        {
        }

        /// <summary>
        /// Subclasses finish their own work first and then call the base, which closes the popup.
        /// </summary>
        protected virtual void OnClosePopup()
        {
            Dismiss();
        }
    }
}
