// Stands in for the AndroidX bindings Belnenor.Android uses: AppCompat (AppCompatActivity, AlertDialog), Core (ContextCompat,
// FileProvider), Fragment (Fragment, DialogFragment, FragmentActivity, FragmentManager, FragmentTransaction)
// and ViewPager (ViewPager, PagerAdapter). As on Android, a committed transaction is posted to the main looper and
// runs after the main-thread work now running, or earlier when its host starts or resumes; CommitNow runs it at once.
// A fragment is brought to its host's state (created with its view, started, resumed) and back down when removed; a
// child manager made late starts at its parent fragment's state. The fragment a layout's <fragment> element names is
// made while the layout is inflated (through the activity's inflater into the activity's manager, through a
// fragment's into its child manager) and gets its view then.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        /// <summary>
        /// This stub wraps the single color that GetColor reads, so a state-list resource loses its
        /// per-state colors. AndroidX reads the whole state list.
        /// </summary>
        public static ColorStateList GetColorStateList(Context context, int id) => new ColorStateList(context.Resources.GetColor(id));
        /// <summary>
        /// Only a color resource gets its color here; any other id gives an empty ColorDrawable
        /// tagged with the id. AndroidX loads the drawable the resource defines.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) =>
            context.Resources.GetResourceTypeName(id) == "color" ? new ColorDrawable(new Android.Graphics.Color(GetColor(context, id))) { ResourceId = id } : new ColorDrawable { ResourceId = id };
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) => AndroidHost.CheckPermission(permission);
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// This stub builds the URI from the authority and the file's name alone, under a fixed
        /// files segment. AndroidX's FileProvider maps the file through the paths configured for
        /// the provider and throws IllegalArgumentException for a file outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse($"content://{authority}/files/{Uri.EscapeDataString(file.Name)}");
    }
}

namespace AndroidX.Core.App
{
    public class ComponentActivity : Activity
    {
        public ComponentActivity() { }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Core.App.ComponentActivity
    {
        private FragmentManager fragments;
        public FragmentActivity() { }

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this, null);

        protected override void OnStart() { base.OnStart(); SupportFragmentManager.DispatchState(Fragment.Started); }
        protected override void OnResume() { base.OnResume(); SupportFragmentManager.DispatchState(Fragment.Resumed); }
        protected override void OnPause() { SupportFragmentManager.DispatchState(Fragment.Started); base.OnPause(); }
        protected override void OnStop() { SupportFragmentManager.DispatchState(Fragment.Created); base.OnStop(); }
        protected override void OnDestroy() { SupportFragmentManager.DispatchState(Fragment.Initializing); base.OnDestroy(); }
        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.DispatchState(Fragment.Created); }
    }

    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, Started = 2, Resumed = 3;
        private FragmentManager childFragmentManager;
        internal int State;
        internal ViewGroup Container;

        public Fragment() { }

        public View View { get; private set; }
        public FragmentActivity Activity => FragmentManager?.HostActivity;
        public Context Context => Activity;
        public Resources Resources => (Context ?? Application.Context).Resources;
        public FragmentManager FragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(null, this);
        public Fragment ParentFragment => FragmentManager?.ParentFragment;
        public bool IsAdded => FragmentManager != null && State > Initializing;
        public bool IsResumed => State == Resumed;
        public bool IsRemoving { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public virtual bool UserVisibleHint { get; set; } = true;
        // Its layouts' <fragment> elements go to the child manager.
        public LayoutInflater LayoutInflater => new LayoutInflater(Context, ChildFragmentManager);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        // Moves the fragment through its lifecycle to the given state (0 gone, 1 created with its view, 2 started, 3 resumed).
        internal void MoveTo(int target)
        {
            while (State < target)
            {
                switch (State)
                {
                    case Initializing:
                        // Every lifecycle call in this stub gets a null Bundle, and
                        // OnSaveInstanceState is never called, so no fragment state is saved or
                        // restored. AndroidX passes the saved bundle when a fragment is recreated.
                        OnAttach(Context);
                        OnCreate(null);
                        AfterCreate();
                        View = OnCreateView(LayoutInflater, Container, null);
                        if (View != null)
                        {
                            if (Container != null && View.Parent == null) Container.AddView(View);
                            OnViewCreated(View, null);
                        }
                        OnActivityCreated(null);
                        OnViewStateRestored(null);
                        break;
                    case Created: OnStart(); AfterStart(); break;
                    case Started: OnResume(); break;
                }
                State++;
                childFragmentManager?.DispatchState(State);
            }
            while (State > target)
            {
                childFragmentManager?.DispatchState(State - 1);
                switch (State)
                {
                    case Resumed: OnPause(); break;
                    case Started: BeforeStop(); OnStop(); break;
                    case Created:
                        OnDestroyView();
                        (View?.Parent as ViewGroup)?.RemoveView(View);
                        View = null;
                        OnDestroy();
                        OnDetach();
                        break;
                }
                State--;
            }
        }

        private protected virtual void AfterCreate() { }
        private protected virtual void AfterStart() { }
        private protected virtual void BeforeStop() { }
    }

    public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }

        public Dialog Dialog { get; private set; }
        public bool ShowsDialog { get; set; } = true;
        public bool Cancelable { get; set; } = true;
        public int Theme { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Context, Theme);
        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
        public virtual void Dismiss() { if (FragmentManager != null) FragmentManager.BeginTransaction().Remove(this).Commit(); }
        public virtual void OnDismiss(IDialogInterface dialog) { if (FragmentManager != null && !IsRemoving) Dismiss(); }

        private protected override void AfterCreate()
        {
            if (!ShowsDialog) return;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
        }
        private protected override void AfterStart()
        {
            if (Dialog == null) return;
            if (View != null && View.Parent == null) Dialog.SetContentView(View);
            Dialog.SetOnDismissListener(this);
            Dialog.Show();
        }
        private protected override void BeforeStop() => Dialog?.Hide();
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            var dialog = Dialog;
            Dialog = null;
            if (dialog != null && dialog.IsShowing) { dialog.SetOnDismissListener(null); dialog.Dismiss(); }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity activity;
        private readonly List<Fragment> fragments = new List<Fragment>();
        private readonly Queue<Action> pending = new Queue<Action>();
        private int hostState;

        internal FragmentManager(FragmentActivity activity, Fragment parent) { this.activity = activity; ParentFragment = parent; hostState = parent?.State ?? 0; }

        internal FragmentActivity HostActivity => activity ?? ParentFragment?.Activity;
        internal Fragment ParentFragment { get; }
        public IList<Fragment> Fragments => fragments.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => fragments.LastOrDefault(f => f.Id == id);

        // A <fragment> element of a layout being inflated: the fragment added with its id, else a new one of the type
        // it names, is brought at least to Created, its view (with the element's id) in the layout's root.
        internal void AddFromLayout(Type type, int id, ViewGroup root)
        {
            var fragment = FindFragmentById(id);
            if (fragment == null)
            {
                fragment = (Fragment)Activator.CreateInstance(type);
                fragment.FragmentManager = this;
                fragment.Id = id;
                fragments.Add(fragment);
            }
            fragment.Container = root;
            fragment.MoveTo(Math.Max(hostState, Fragment.Created));
            fragment.View.Id = id;
        }

        internal void DispatchState(int state)
        {
            hostState = state;
            if (state >= Fragment.Started) ExecutePendingTransactions();
            foreach (var f in fragments.ToList()) f.MoveTo(state);
        }

        internal void Enqueue(Action transaction)
        {
            lock (pending) pending.Enqueue(transaction);
            Looper.MainLooper.Post(ExecutePendingTransactions);
        }

        private void ExecutePendingTransactions()
        {
            while (true)
            {
                Action next;
                lock (pending) { if (pending.Count == 0) return; next = pending.Dequeue(); }
                next();
            }
        }

        internal void Add(int containerId, Fragment fragment, string tag)
        {
            if (fragments.Contains(fragment)) throw new Java.Lang.IllegalStateException("Fragment already added: " + fragment);
            fragment.FragmentManager = this;
            fragment.Id = containerId;
            fragment.Tag = tag;
            fragment.IsRemoving = false;
            fragment.Container = containerId == 0 ? null : FindContainer(containerId);
            fragments.Add(fragment);
            fragment.MoveTo(hostState);
        }

        internal void Remove(Fragment fragment)
        {
            if (!fragments.Remove(fragment)) return;
            fragment.IsRemoving = true;
            fragment.MoveTo(Fragment.Initializing);
            fragment.FragmentManager = null;
            fragment.Container = null;
        }


        private ViewGroup FindContainer(int id)
        {
            if (ParentFragment != null) return ParentFragment.View?.FindViewById(id) as ViewGroup ?? ParentFragment.View?.FindViewById<ViewGroup>(id);
            return HostActivity?.FindViewById(id) as ViewGroup ?? HostActivity?.FindViewById<ViewGroup>(id);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<Action> ops = new List<Action>();

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() => manager.Add(containerViewId, fragment, tag));
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() =>
            {
                if (!manager.Fragments.Contains(fragment)) return;
                manager.Remove(fragment);
            });
            return this;
        }
        public int Commit()
        {
            manager.Enqueue(CommitNow);
            return -1;
        }
        public void CommitNow()
        {
            foreach (var op in ops) op();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : Java.Lang.Object
        {
            private readonly Android.App.AlertDialog.Builder inner;
            public Builder(Context context) { inner = new Android.App.AlertDialog.Builder(context); }
            public Builder SetMessage(string message) { inner.SetMessage(message); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { inner.SetPositiveButton(text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { inner.SetNegativeButton(text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { inner.SetNeutralButton(text, handler); return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) { inner.SetOnDismissListener(listener); return this; }
            /// <summary>
            /// This returns the platform dialog that the inner builder makes. AndroidX's
            /// Builder.Show returns an AndroidX AlertDialog.
            /// </summary>
            public Android.App.AlertDialog Show() => inner.Show();
        }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    // Only the namespace is imported.
    internal static class NamespacePlaceholder { }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        private readonly List<ViewPager> observers = new List<ViewPager>();
        protected PagerAdapter() { }
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method InstantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method DestroyItem was not overridden");
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.DataSetChanged(); }
        internal void Observe(ViewPager pager) => observers.Add(pager);
        internal void Unobserve(ViewPager pager) => observers.Remove(pager);
    }

    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;

        public interface IOnPageChangeListener : Java.Lang.IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public interface IPageTransformer : Java.Lang.IJavaObject { void TransformPage(View page, float position); }

        public class PageSelectedEventArgs : EventArgs { public PageSelectedEventArgs(int position) { Position = position; } public int Position { get; } }
        public class PageScrollStateChangedEventArgs : EventArgs { public PageScrollStateChangedEventArgs(int state) { State = state; } public int State { get; } }

        private PagerAdapter adapter;
        private readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public int OffscreenPageLimit { get; set; } = 1;
        public int CurrentItem { get => currentItem; set => SetCurrentItem(value, true); }
        private int currentItem;

        // Setting it instantiates the current page and its neighbours within OffscreenPageLimit, as ViewPager does.
        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Unobserve(this);
                    adapter.StartUpdate(this);
                    foreach (var kv in items.ToList()) adapter.DestroyItem(this, kv.Key, kv.Value);
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                currentItem = 0;
                if (adapter == null) return;
                adapter.Observe(this);
                Populate();
            }
        }

        // As main-thread work (from a test: the user's swipe to that page).
        public void SetCurrentItem(int item, bool smoothScroll) => Looper.MainLooper.Run(() => ShowItem(item));

        private void ShowItem(int item)
        {
            if (adapter == null || adapter.Count == 0) return;
            item = Math.Max(0, Math.Min(item, adapter.Count - 1));
            var changed = item != currentItem;
            currentItem = item;
            Populate();
            if (!changed) return;
            // This stub ignores smoothScroll and animates nothing: it reports only OnPageSelected
            // and an idle scroll state, and never calls OnPageScrolled. ViewPager also reports
            // dragging or settling states and scroll offsets while a page moves.
            foreach (var l in listeners.ToList()) l.OnPageSelected(item);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            foreach (var l in listeners.ToList()) l.OnPageScrollStateChanged(ScrollStateIdle);
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        internal void DataSetChanged()
        {
            adapter.StartUpdate(this);
            foreach (var kv in items.ToList())
            {
                var position = adapter.GetItemPosition(kv.Value);
                if (position == PagerAdapter.PositionUnchanged) continue;
                items.Remove(kv.Key);
                if (position == PagerAdapter.PositionNone) adapter.DestroyItem(this, kv.Key, kv.Value);
                else items[position] = kv.Value;
            }
            adapter.FinishUpdate(this);
            currentItem = Math.Max(0, Math.Min(currentItem, adapter.Count - 1));
            Populate();
        }

        private void Populate()
        {
            adapter.StartUpdate(this);
            int first = Math.Max(0, currentItem - OffscreenPageLimit), last = Math.Min(adapter.Count - 1, currentItem + OffscreenPageLimit);
            foreach (var kv in items.Where(kv => kv.Key < first || kv.Key > last).ToList())
            {
                items.Remove(kv.Key);
                adapter.DestroyItem(this, kv.Key, kv.Value);
            }
            for (var i = first; i <= last; i++)
                if (!items.ContainsKey(i)) items[i] = adapter.InstantiateItem(this, i);
            if (items.TryGetValue(currentItem, out var primary)) adapter.SetPrimaryItem(this, currentItem, primary);
            adapter.FinishUpdate(this);
        }
    }
}
