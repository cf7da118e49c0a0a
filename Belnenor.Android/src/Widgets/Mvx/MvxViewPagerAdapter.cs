/*
 * A ViewPager whose pages come from an enumerable ItemsSource and an item template id, both
 * settable by binding. The pager creates its adapter once both are set; later changes to either
 * only notify it, and because GetItemPosition returns PositionNone every page is then destroyed
 * and built again. For each page the adapter inflates an MvxViewItem bound to the element at that
 * position, adds its view to the pager and returns the item as the page key. DestroyItem removes
 * that view and clears its bindings.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;

namespace Belnenor.Android.Widgets.Mvx
{
    public class MvxViewPagerAdapter : PagerAdapter
    {
        private IMvxLayoutInflaterHolder layoutInflaterHolder;
        private Context context;
        private IMvxDataSourceView dataSource;

        public MvxViewPagerAdapter(Context context, IMvxDataSourceView dataSource)
        {
            this.context = context;
            this.dataSource = dataSource;
            layoutInflaterHolder = new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(context));
        }

        /// <summary>
        /// Reads the pager's current ItemsSource on every call, so counts and elements follow the
        /// latest list.
        /// </summary>
        public override int Count => dataSource.ItemsSource.Count();

        public object Get(int position)
        {
            return dataSource.ItemsSource.ElementAt(position);
        }

        public override void DestroyItem(ViewGroup container, int position, Object objectValue)
        {
            var item = objectValue as MvxViewItem;
            container.RemoveView(item.View);
            DisposeItem(item);
        }

        public override Object InstantiateItem(ViewGroup container, int position)
        {
            var item = Get(position);
            // The returned MvxViewItem is the key that IsViewFromObject and DestroyItem receive
            // back.
            var newItem = new MvxViewItem(container.Context, layoutInflaterHolder, item, dataSource.ItemTemplateId, container);
            container.AddView(newItem.View);
            return newItem;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            var item = objectValue as MvxViewItem;
            return view == item.View;
        }

        /// <summary>
        /// Every page is rebuilt when the data changes, so a new ItemsSource is shown.
        /// </summary>
        public override int GetItemPosition(Object objectValue)
        {
            return PositionNone;
        }

        /// <summary>
        /// Clears the page's bindings once its view has left the pager.
        /// </summary>
        private void DisposeItem(MvxViewItem viewItem)
        {
            viewItem.ClearAllBindings();
        }
    }

    public class MvxViewPager : ViewPager, IMvxDataSourceView
    {
        private int itemTemplateId;
        private System.Collections.IEnumerable itemSource;

        /// <summary>
        /// This constructor reads no template id, so no adapter is made until ItemTemplateId is
        /// set.
        /// </summary>
        public MvxViewPager(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MvxViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
        }

        [MvvmCross.Binding.Attributes.MvxSetToNullAfterBinding]
        public System.Collections.IEnumerable ItemsSource
        {
            get => itemSource;
            set
            {
                itemSource = value;
                if (AdapterReady) InitAdapter();
            }
        }

        public int ItemTemplateId
        {
            get => itemTemplateId;
            set
            {
                itemTemplateId = value;
                if (AdapterReady) InitAdapter();
            }
        }

        private void InitAdapter()
        {
            // An existing adapter already reads this pager's ItemsSource, so notifying it is
            // enough.
            if (Adapter != null)
            {
                Adapter.NotifyDataSetChanged();
                return;
            }

            Adapter = new MvxViewPagerAdapter(Context, this);
        }

        private bool AdapterReady => ItemTemplateId != 0 && ItemsSource != null;
    }
}
