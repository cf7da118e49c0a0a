// Stands in for MvvmCross's Android binding (MvvmCross is not served here): binding contexts, bind-inflation,
// MvxListView and MvxAdapter, target bindings; written from Belnenor's callers. Layouts give their root view
// only (the Android host stand-in does not inflate further), so nothing binds views by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        [ThreadStatic] static Stack<IMvxAndroidBindingContext> inflating;

        public MvxAndroidBindingContext(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            Context = context;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public Context Context { get; }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        /// <summary>Inflates the layout; while it does, this is the Current binding context.</summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            (inflating ??= new Stack<IMvxAndroidBindingContext>()).Push(this);
            try
            {
                return LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                inflating.Pop();
            }
        }

        internal static IMvxAndroidBindingContext Inflating => inflating?.Count > 0 ? inflating.Peek() : null;
    }

    public static class MvxAndroidBindingContextHelpers
    {
        /// <summary>The binding context inflating now, else one over the application context.</summary>
        public static IMvxAndroidBindingContext Current()
            => MvxAndroidBindingContext.Inflating
               ?? new MvxAndroidBindingContext(Application.Context, new MvxSimpleLayoutInflaterHolder(LayoutInflater.From(Application.Context)));
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => owner.BindingInflate(resourceId, viewGroup, viewGroup != null);

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    using MvvmCross.Platforms.Android.Binding.BindingContext;

    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public static class MvxAttributeHelpers
    {
        /// <summary>The layout id an MvxItemTemplate="@layout/name" attribute names, 0 without one.</summary>
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
        {
            for (var i = 0; i < (attrs?.AttributeCount ?? 0); i++)
            {
                var name = attrs.GetAttributeName(i);
                if (name == "MvxItemTemplate" || name.EndsWith(":MvxItemTemplate"))
                    return context.Resources.GetIdentifier(attrs.GetAttributeValue(i).TrimStart('@'), "layout", context.PackageName);
            }
            return 0;
        }
    }

    /// <summary>Items from ItemsSource, each bind-inflated from the item template with the item as data context.</summary>
    public class MvxAdapter : BaseAdapter
    {
        readonly ConditionalWeakTable<View, ItemView> itemViews = new ConditionalWeakTable<View, ItemView>();
        IEnumerable itemsSource;

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        protected Context Context { get; }
        protected IMvxAndroidBindingContext BindingContext { get; }
        public int ItemTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public override int Count => itemsSource?.Count() ?? 0;

        public virtual object GetRawItem(int position) => itemsSource.ElementAt(position);

        public override Java.Lang.Object GetItem(int position) => GetRawItem(position) as Java.Lang.Object;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
            => GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);

        /// <summary>Reuses convertView when it came from the same template, else inflates a new item view.</summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            if (convertView != null && itemViews.TryGetValue(convertView, out var reused) && reused.TemplateId == templateId)
            {
                reused.BindingContext.DataContext = dataContext;
                return convertView;
            }
            var bindingContext = new MvxAndroidBindingContext(Context, BindingContext.LayoutInflaterHolder, dataContext);
            var view = bindingContext.BindingInflate(templateId, parent, false);
            itemViews.AddOrUpdate(view, new ItemView(templateId, bindingContext));
            return view;
        }

        sealed record ItemView(int TemplateId, MvxAndroidBindingContext BindingContext);
    }

    /// <summary>A list whose item click runs the ItemClick command with the clicked item.</summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context) : this(context, null) { }

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            base.ItemClick += (sender, e) =>
            {
                var item = (Adapter as MvxAdapter)?.GetRawItem(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                    ItemClick.Execute(item);
            };
        }

        public int ItemTemplateId { get; }

        public new ICommand ItemClick { get; set; }

        /// <summary>An MvxAdapter set here gets the list's item template when it has none.</summary>
        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                if (value is MvxAdapter adapter && adapter.ItemTemplateId == 0)
                    adapter.ItemTemplateId = ItemTemplateId;
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get => (Adapter as MvxAdapter)?.ItemsSource;
            set => ((MvxAdapter)Adapter).ItemsSource = value;
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>Target binding on an Android view (the target).</summary>
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target) { }
    }
}
