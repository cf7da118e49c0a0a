// Stands in for MvvmCross's Android binding (MvvmCross is not served here): binding contexts, bind-inflation,
// MvxListView and MvxAdapter, target bindings, the visibility converters; written from Belnenor's callers and layouts.
// Bind-inflation applies each local:MvxBind of the layout it inflates (item templates too) to the view it stands on.
// The Android host stand-in inflates a layout's root only, so bind-inflation makes the views of the elements that
// bind or have an item template (MvxLayoutBinder), where FindViewById on the root finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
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

        /// <summary>Inflates the layout and binds it to this context; while it does, this is the Current binding context.</summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            (inflating ??= new Stack<IMvxAndroidBindingContext>()).Push(this);
            try
            {
                var view = LayoutInflaterHolder.LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
                MvxLayoutBinder.Bind(this, resourceId, viewGroup != null && attachToRoot ? viewGroup.GetChildAt(viewGroup.ChildCount - 1) : view);
                return view;
            }
            finally
            {
                inflating.Pop();
            }
        }

        internal static IMvxAndroidBindingContext Inflating => inflating?.Count > 0 ? inflating.Peek() : null;
    }

    /// <summary>
    /// Binds a layout that has been inflated: the root element's MvxBind to the root view; for each element with an
    /// MvxBind or an MvxItemTemplate, it makes the views from the root down to it as inflation does (the element's
    /// type built with the element's attributes and id, the parent's layout params, added to the parent's view) and
    /// binds the element's view. Each clause "Target SourcePath[, Converter=Name]" becomes an MvxBinding with the
    /// converter and the target binding that the setup registered.
    /// </summary>
    static class MvxLayoutBinder
    {
        public static void Bind(MvxAndroidBindingContext context, int layoutId, View root)
        {
            var layout = layoutId == 0 ? null : AndroidHost.Table.Layout(AndroidHost.Table.EntryOf(layoutId).Name);
            if (layout == null)
                return;
            var views = new Dictionary<XElement, View> { [layout] = root };
            Apply(context, layout, root);
            foreach (var element in layout.Descendants().Where(e => Attribute(e, "MvxBind") != null || Attribute(e, "MvxItemTemplate") != null).ToList())
                Apply(context, element, ViewOf(element, views));
        }

        static View ViewOf(XElement element, Dictionary<XElement, View> views)
        {
            if (views.TryGetValue(element, out var made))
                return made;
            var parent = ViewOf(element.Parent, views) as ViewGroup
                ?? throw new InvalidOperationException($"{element.Parent.Name.LocalName} holds {element.Name.LocalName} but is no ViewGroup");
            var type = global::Android.Content.Res.ResourceTable.ViewType(element.Name.LocalName)
                ?? throw new InvalidOperationException($"No view type {element.Name.LocalName}");
            var attrs = new MvxXmlAttributeSet(element);
            var view = (View)Activator.CreateInstance(type, parent.Context, attrs);
            var id = Attribute(element, "id");
            if (id != null)
                view.Id = AndroidHost.Table.Identifier(id.Substring(id.IndexOf('/') + 1), "id");
            view.LayoutParameters = parent.GenerateLayoutParams(attrs);
            parent.AddView(view);
            return views[element] = view;
        }

        static void Apply(MvxAndroidBindingContext context, XElement element, View view)
        {
            var expression = Attribute(element, "MvxBind");
            if (expression == null)
                return;
            foreach (var description in MvxBindingDescription.Parse(expression))
            {
                var converter = description.Converter == null ? null : Mvx.IoCProvider.Resolve<MvxValueConverterRegistry>().Find(description.Converter);
                var targetBinding = Mvx.IoCProvider.Resolve<MvxTargetBindingFactoryRegistry>().CreateBinding(view, description.Target);
                context.AddBinding(new MvxBinding(view, description, converter, targetBinding));
            }
        }

        static string Attribute(XElement element, string name) => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
    }

    /// <summary>A layout element's attributes as a view's constructor reads them (names without their prefix).</summary>
    sealed class MvxXmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly XAttribute[] attributes;

        public MvxXmlAttributeSet(XElement element) => attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();

        public int AttributeCount => attributes.Length;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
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

    /// <summary>
    /// A list of ItemsSource through an MvxAdapter (its own, with the item template, until another is set; one set
    /// later takes over the items); its item click runs the ItemClick command with the clicked item.
    /// </summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context) : this(context, null) { }

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            base.Adapter = new MvxAdapter(context, MvxAndroidBindingContextHelpers.Current()) { ItemTemplateId = ItemTemplateId };
            base.ItemClick += (sender, e) =>
            {
                var item = (Adapter as MvxAdapter)?.GetRawItem(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                    ItemClick.Execute(item);
            };
        }

        public int ItemTemplateId { get; }

        public new ICommand ItemClick { get; set; }

        /// <summary>An MvxAdapter set here gets the list's item template when it has none, and its items when it has none.</summary>
        public override IListAdapter Adapter
        {
            get => base.Adapter;
            set
            {
                if (value is MvxAdapter adapter)
                {
                    if (adapter.ItemTemplateId == 0)
                        adapter.ItemTemplateId = ItemTemplateId;
                    adapter.ItemsSource ??= ItemsSource;
                }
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

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>
    /// "Visibility": Visible for a true value (true, a text or list that is not empty, any other object), Gone for
    /// false, null or empty; inverted, the other way round ("InvertedVisibility"). The Android setup registers both.
    /// </summary>
    public class MvxVisibilityValueConverter : IMvxValueConverter
    {
        readonly bool inverted;

        public MvxVisibilityValueConverter(bool inverted = false) => this.inverted = inverted;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isTrue = value switch
            {
                null => false,
                bool flag => flag,
                string text => text.Length > 0,
                IEnumerable items => items.GetEnumerator().MoveNext(),
                _ => true,
            };
            return isTrue != inverted ? ViewStates.Visible : ViewStates.Gone;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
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
