using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using AndroidX.Core.Content;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using System.Threading.Tasks;
using Belnenor.Android.General;
using Belnenor.Common;
using IntoExtensions = FFImageLoading.TaskParameterPlatformExtensions;
using Logger = FFImageLoading.Helpers.Logger;

namespace Belnenor.Android
{
    public class AppImageView : global::Android.Widget.ImageView
    {
        private string url;
        private int srcResId = 0;
        private int placeholderResId = 0;
        private bool resize = false;
        private bool cache = true;
        private AppImageViewTransform transform = AppImageViewTransform.Original;
        /// <summary>
        /// This holds the parameter of the latest load so Dispose can dispose it. It is set back to
        /// null at the start of each LoadImage.
        /// </summary>
        private TaskParameter imageTaskParameter;
        /// <summary>
        /// This is set when a load is requested while the view still has zero width or height.
        /// OnSizeChanged clears it and retries.
        /// </summary>
        private bool loadScheduled = false;
        private bool isDisposed = false;

        private ILogger logger;
        private IFileHelper filehelper;

        /// <summary>
        /// When true, Load runs even at zero size, and the downsample size then works out to 0 dp.
        /// </summary>
        public bool ForceLoad { get; set; }
        public bool IsCenterCrop { get; set; }

        public int RoundedCorners { get; set; }

        public Color? RoundedCornersBorderColor { get; set; }

        public int Src
        {
            get => srcResId;
            set
            {
                srcResId = value;
                // Setting Src clears the URL, so the resource is what LoadImage loads.
                ImageUrl = null;
                Load();
            }
        }

        /// <summary>
        /// Init reads this as a color resource and paints it as the background. Setting it later
        /// only stores the id.
        /// </summary>
        public int Placeholder
        {
            get => placeholderResId;
            set => placeholderResId = value;
        }

        public bool Resize
        {
            get => resize;
            set => resize = value;
        }

        public bool Cache
        {
            get => cache;
            set => cache = value;
        }

        public string ImageUrl
        {
            get => url;
            set
            {
                url = value;
                Load();
            }
        }

        /// <summary>
        /// This constructor is used when the runtime wraps an existing Java object. It reads no
        /// layout attributes, so Src, transform and the other settings keep their defaults.
        /// </summary>
        public AppImageView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            ResolveDependencies();
        }

        public AppImageView(Context context) : base(context)
        {
            ResolveDependencies();
        }

        /// <summary>
        /// Only the constructors that take an attribute set read the XML attributes.
        /// </summary>
        public AppImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
            ResolveDependencies();
        }

        public AppImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
            ResolveDependencies();
        }

        protected override void OnDraw(Canvas canvas)
        {
            try
            {
                if (isDisposed)
                {
                    return;
                }

                // With a radius of 0 or less the view draws as a plain ImageView with no clip.
                if (RoundedCorners > 0)
                {
                    // A border is drawn only when a color is set, and then it is always 4 px wide.
                    int strokeWidth = RoundedCornersBorderColor.HasValue ? 4 : 0;
                    // The saved count lets RestoreToCount undo the clip after drawing.
                    int clipRestoreCount = canvas.Save();
                    var path = new Path();
                    path.Reset();
                    path.AddRoundRect(new RectF(0, 0, Width, Height), RoundedCorners, RoundedCorners, Path.Direction.Cw);
                    path.Close();
                    canvas.ClipPath(path);
                    base.OnDraw(canvas);
                    // Without a border the clip is undone right away. With a border, the stroke is
                    // drawn inside the same clip and restored afterwards.
                    if (!RoundedCornersBorderColor.HasValue)
                    {
                        canvas.RestoreToCount(clipRestoreCount);
                    }

                    if (RoundedCornersBorderColor.HasValue)
                    {
                        Paint strokePaint = new Paint();
                        // The rectangle is inset by half the stroke width so the stroke, which is
                        // centered on the path, stays inside the view. For example, with a 4 px
                        // stroke on a 100 x 100 view the rectangle runs from 2 to 98.
                        RectF strokeRect = new RectF(strokeWidth / 2, strokeWidth / 2, Width - strokeWidth / 2, Height - strokeWidth / 2);
                        strokePaint.Color = RoundedCornersBorderColor.Value;
                        strokePaint.SetStyle(Paint.Style.Stroke);
                        strokePaint.StrokeWidth = strokeWidth;
                        canvas.DrawRoundRect(strokeRect, RoundedCorners, RoundedCorners, strokePaint);
                        canvas.RestoreToCount(clipRestoreCount);
                        return;
                    }
                }
                else
                {
                    base.OnDraw(canvas);
                }
            }
            catch
            {

            }
        }

        private void Init(Context context, IAttributeSet attrs)
        {
            // The TypedArray must be recycled, so that happens in finally even if a read throws.
            TypedArray typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.AppImageView);

            try
            {
                srcResId = typedArray.GetResourceId(Resource.Styleable.AppImageView_srcRes, 0);
                placeholderResId = typedArray.GetResourceId(Resource.Styleable.AppImageView_placeholder, 0);
                resize = typedArray.GetBoolean(Resource.Styleable.AppImageView_resize, false);
                cache = typedArray.GetBoolean(Resource.Styleable.AppImageView_cache, true);
                // The transform attribute is an integer cast to the enum. LoadImage acts only on
                // Circle, so any other value behaves like Original.
                transform = (AppImageViewTransform)typedArray.GetInt(Resource.Styleable.AppImageView_transform, (int)AppImageViewTransform.Original);

                if (placeholderResId != 0)
                {
                    this.SetBackgroundColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(context, placeholderResId)));
                }
            }
            finally
            {
                typedArray.Recycle();
            }

            // During construction the view has no size yet and ForceLoad is still false, so this
            // call normally only sets loadScheduled.
            if (srcResId != 0)
            {
                Load();
            }
        }

        private void ResolveDependencies()
        {
            filehelper = IoCWrapper.Resolve<IFileHelper>();
            logger = IoCWrapper.Resolve<ILogger>();
        }

        protected override void Dispose(bool disposing)
        {
            // Once disposed, OnDraw returns without drawing anything.
            isDisposed = true;

            imageTaskParameter?.Dispose();
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                // The memory cache entry for the URL is removed without awaiting the result.
                ImageService.Instance.InvalidateCacheEntryAsync(ImageUrl, FFImageLoading.Cache.CacheType.Memory, false);
            }

            base.Dispose(disposing);
        }

        private void Load()
        {
            // For example, a view not yet laid out (Width 0) only schedules the load. A 300 x 200
            // view loads at once.
            if (!ForceLoad && (Width <= 0 || Height <= 0))
            {
                loadScheduled = true;
                return;
            }

            LoadImage();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            // Size changes reload only when a load was deferred. An already loaded image is not
            // fetched again.
            if (loadScheduled)
            {
                loadScheduled = false;
                Load();
            }
        }

        private void LoadImage()
        {
            imageTaskParameter = null;
            if (string.IsNullOrEmpty(url) && srcResId == 0)
            {
                // An empty URL with no source resource clears the image shown.
                SetImageURI(Uri.Empty);
                return;
            }

            // A nonzero Src takes precedence over any URL. Setting ImageUrl does not clear Src, so
            // a URL set afterwards is not loaded.
            if (srcResId != 0)
            {
                // The full resource name, including package and type, is passed to the loader.
                var name = this.Context.Resources.GetResourceName(srcResId);

                imageTaskParameter = ImageService.Instance
               .LoadCompiledResource(name);
            }
            else if (url.StartsWith("res:", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // The prefix is matched ignoring case, and removed whatever its case.
                var resourceStr = url.Substring("res:".Length);
                imageTaskParameter = ImageService.Instance
               .LoadCompiledResource(resourceStr);
            }
            else if (url.StartsWith("file://", System.StringComparison.InvariantCultureIgnoreCase))
            {
                var filepath = url.Replace("file://", string.Empty);

                imageTaskParameter = ImageService.Instance
                .LoadFile(filepath);
            }
            else
            {
                imageTaskParameter = ImageService.Instance
                .LoadUrl(url);
            }

            // Circle and crop are checked separately, so both can be added to the same load.
            if (transform == AppImageViewTransform.Circle)
            {
                imageTaskParameter?.Transform(new CircleTransformation());
            }

            if (IsCenterCrop)
            {
                // A crop with fixed zoom and offset values is added, and the view scales with
                // CenterCrop.
                imageTaskParameter?.Transform(new System.Collections.Generic.List<ITransformation>() { new CropTransformation(1.75, -0.15, 0) });
                this.SetScaleType(ScaleType.CenterCrop);
            }


            if (imageTaskParameter != null)
            {
                var width = 0;
                var height = 0;

                // When the view is as tall as the screen, it downsamples by height. Otherwise it
                // downsamples by width, and the other dimension stays 0. The pixels are turned
                // into dp by dividing by dpi/160. For example, a 1080 px wide view at 420 dpi
                // gives 1080 / 2.625 = 411 dp.
                if (this.Height == this.Resources.DisplayMetrics.HeightPixels)
                {
                    height = (int)(this.Height / ((int)this.Resources.DisplayMetrics.DensityDpi / 160f));
                }
                else
                {
                    width = (int)(this.Width / ((int)this.Resources.DisplayMetrics.DensityDpi / 160f));
                }

                imageTaskParameter
            .DownSampleInDip(width, height)
            .BitmapOptimizations(true)
            .IntoAsync(this);
            }
        }

        /// <summary>
        /// Loads a URL at the highest priority and returns a mutable copy of the decoded bitmap.
        /// The copy is separate from the drawable the loader returned. It returns null when nothing
        /// was decoded.
        /// </summary>
        public static async Task<Bitmap> LoadBitmap(string url)
        {
            var cachedResult = await ImageService.Instance.LoadUrl(url).DownSampleInDip().WithPriority(LoadingPriority.Highest).AsBitmapDrawableAsync();
            if (cachedResult != null && cachedResult.Bitmap != null)
            {
                return cachedResult.Bitmap.Copy(cachedResult.Bitmap.GetConfig(), true);
            }

            return null;
        }
    }

    public class BitmapHelpers
    {
        /// <summary>
        /// Every call overwrites the same image.png in the app's external files folder, so an
        /// earlier URI then points to the new content. The bitmap is encoded as JPEG at quality 80.
        /// The authority is the package name plus ".provider", and it must match a FileProvider
        /// declared for the app.
        /// </summary>
        public static global::Android.Net.Uri GetLocalBitmapUri(Context context, Bitmap bitmap)
        {
            string fileNameToSave = "image.png";
            string filePath = System.IO.Path.Combine(context.GetExternalFilesDir(null).AbsolutePath, fileNameToSave);
            using (var os = new System.IO.FileStream(filePath, System.IO.FileMode.Create))
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 80, os);
            }
            using (Java.IO.File imageFile = new Java.IO.File(filePath))
            {
                return FileProvider.GetUriForFile(context, context.ApplicationContext.PackageName + ".provider", imageFile);
            }
        }
    }
}
