// Stands in for Mono.Android's Android.Widget: the widgets Belnenor.Android uses and the list/adapter bases MvvmCross's Android
// part builds on. Widgets keep what is set (a text view's error until its text changes); video and media play
// nothing; a popup menu shown is kept by AndroidHost.Shown, and picking an item (PerformItemClick) raises
// MenuItemClick as main-thread work.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text) { Text = text; }
        public string Text { get; }
    }

    public class TextView : View
    {
        private string text = string.Empty;
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public virtual string Text
        {
            get => text;
            set
            {
                var v = value ?? string.Empty;
                if (v == text) return;
                text = v;
                TextFormattedValue = null;
                errorChanged = false;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text));
                if (!errorChanged) error = null;
            }
        }
        // The error shown beside the view, null when none; a change of text hides it, unless a handler of that
        // change (TextChanged, AfterTextChanged) set a new one (as Android's editor does).
        private string error;
        private bool errorChanged;
        public string Error { get => error; set { error = value; errorChanged = true; } }
        private Java.Lang.ICharSequence TextFormattedValue;
        public Java.Lang.ICharSequence TextFormatted
        {
            get => TextFormattedValue ?? new Java.Lang.String(text);
            set { Text = value?.ToString(); TextFormattedValue = value; }
        }
        public float TextSize { get; private set; } = 14f;
        public Typeface Typeface { get; set; } = Typeface.Default;
        public IMovementMethod MovementMethod { get; set; }
        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();
        public ColorStateList TextColors { get; private set; }
        public int MaxWidth { get; private set; } = int.MaxValue;
        public int MaxHeight { get; private set; } = int.MaxValue;
        public void SetTextColor(Color color) { CurrentTextColor = color.ToArgb(); TextColors = new ColorStateList(CurrentTextColor); }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; CurrentTextColor = colors?.DefaultColor ?? CurrentTextColor; }
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        public void SetMaxWidth(int maxPixels) => MaxWidth = maxPixels;
        public void SetMaxHeight(int maxPixels) => MaxHeight = maxPixels;
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string editable) { Editable = editable; }
        public string Editable { get; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }

    public class ImageView : View
    {
        public enum ScaleType { FitCenter = 3, CenterCrop = 6, CenterInside = 7 }

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        public ScaleType CurrentScaleType { get; private set; } = ScaleType.FitCenter;
        public Android.Net.Uri ImageUri { get; private set; }
        public int ImageResource { get; private set; }
        public Color? ColorFilter { get; private set; }
        public void SetScaleType(ScaleType scaleType) => CurrentScaleType = scaleType;
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        /// <summary>
        /// The URI's image is never read in this stub; the drawable set is an empty BitmapDrawable.
        /// Android's ImageView loads and decodes the content the URI points to.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) { ImageUri = uri; SetImageDrawable(uri == null ? null : new BitmapDrawable(null)); }
        public void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(bm));
        /// <summary>
        /// In this stub a transparent ColorDrawable carrying the resource id stands for the image.
        /// Android's ImageView loads the drawable that the resource defines.
        /// </summary>
        public void SetImageResource(int resId) { ImageResource = resId; SetImageDrawable(new ColorDrawable(Color.Transparent) { ResourceId = resId }); }
        public void SetColorFilter(Color color) => ColorFilter = color;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public float WeightSum { get; set; } = -1f;
    }

    public enum LayoutRules
    {
        AlignParentLeft = 9, AlignParentRight = 11, CenterInParent = 13, CenterHorizontal = 14,
    }

    public class RelativeLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            private readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[verb] = -1;
        }

        public RelativeLayout(Context context) : base(context) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public View Anchor { get; private set; }
        public bool IsShowing { get; private set; }
        public void SetAnchorView(View view) => Anchor = view;
    }

    public class VideoView : SurfaceView
    {
        private MediaPlayer.IOnPreparedListener preparedListener;
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public event EventHandler Completion;
        public Android.Net.Uri VideoUri { get; private set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        public MediaController MediaController { get; private set; }
        public void SetVideoURI(Android.Net.Uri uri) => VideoUri = uri;
        public void SetMediaController(MediaController controller) => MediaController = controller;
        /// <summary>
        /// Nothing is played in this stub. The prepared listener is kept but never called, Start
        /// only sets IsPlaying, and Completion is never raised. Android's VideoView prepares the
        /// media, calls the listener and raises Completion when playback ends.
        /// </summary>
        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener listener) => preparedListener = listener;
        public void Start() => IsPlaying = true;
        public void StopPlayback() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
        /// <summary>
        /// Both z-order calls do nothing in this stub. On Android they change how the video surface
        /// is layered against the window.
        /// </summary>
        public void SetZOrderOnTop(bool onTop) { }
        public void SetZOrderMediaOverlay(bool isMediaOverlay) { }
    }

    public class PopupMenu : Java.Lang.Object
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public PopupMenu(Context context, View anchor) { Context = context; Anchor = anchor; MenuInflater = new MenuInflater(context); }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public Context Context { get; }
        public View Anchor { get; }
        public IMenu Menu { get; } = new Android.Views.Menu();
        public MenuInflater MenuInflater { get; }
        public bool IsShowing { get; private set; }
        public void Show() { IsShowing = true; AndroidHost.Showing(this); }
        // Picks the visible item with that title, in the menu or an item's submenu, as the user does: the menu closes
        // and MenuItemClick runs with that item. Not an Android API.
        public bool PerformItemClick(string title)
        {
            var args = new MenuItemClickEventArgs(true, Find((Android.Views.Menu)Menu, title) ?? throw new ArgumentException($"No menu item {title}"));
            Android.OS.Looper.MainLooper.Run(() =>
            {
                IsShowing = false;
                MenuItemClick?.Invoke(this, args);
            });
            return args.Handled;
        }

        private static IMenuItem Find(Android.Views.Menu menu, string title) => menu.Items.Where(i => i.IsVisible)
            .Select(i => i.TitleFormatted == title ? i : i is MenuItem { HasSubMenu: true } m ? Find((Android.Views.Menu)m.SubMenu, title) : null)
            .FirstOrDefault(i => i != null);
    }

    public interface IAdapter : Java.Lang.IJavaObject
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }
        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual int GetItemViewType(int position) => 0;
        public virtual int ViewTypeCount => 1;
        public event EventHandler DataSetChanged;
        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public int FirstVisiblePosition { get; protected set; }
        public int SelectedItemPosition { get; protected set; } = -1;
        public virtual void SetSelection(int position) { SelectedItemPosition = position; FirstVisiblePosition = Math.Max(0, position); }
        // Taps the item at a position as the user does (main-thread work).
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            Android.OS.Looper.MainLooper.Run(() => ItemClick(this, new ItemClickEventArgs(this, view, position, id)));
            return true;
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ListView : AbsListView
    {
        private IListAdapter adapter;
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Setting the adapter only stores it in this stub, so GetView is never called. Android's
        /// ListView registers with the adapter and asks it for views when it lays out.
        /// </summary>
        public virtual IListAdapter Adapter { get => adapter; set => adapter = value; }
        public int SelectionTop { get; private set; }
        public void SetSelectionFromTop(int position, int y) { SetSelection(position); SelectionTop = y; }
    }
}
