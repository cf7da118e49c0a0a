/*
 * Shows lesson materials and tools both as rows in two clickable lists and as markers placed by
 * coordinates on a coordinate layout, and pops a formatted tooltip beside a marker when its row or
 * the marker itself is clicked. Setup runs once both the fragment view and the view model exist:
 * InitViews finds the layouts and hooks row clicks, then InitCoordinateLayout places one marker
 * per item and records marker-to-material pairs. The open tooltip is tracked by three fields (row,
 * marker, tooltip view) that ToggleMaterial sets and CloseExistingTooltip clears together. Touches
 * on the fragment view close the open tooltip before being passed on.
 */
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Helpers;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Android.Widgets.Mvx;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using System;
using System.Collections.Generic;

namespace Belnenor.Android.Views.Lesson
{
    /// <summary>
    /// Represents a fragment for displaying lesson materials in a list.
    /// </summary>
    public class LessonMaterialsListFragment : BaseFragment<LessonMaterialsListViewModel>, View.IOnClickListener, View.IOnTouchListener
    {
        private MvxCoordinateLayout coordinateLayout;
        private MvxClickableLinearLayout materialsLinearLayout;
        private MvxClickableLinearLayout toolsLinearLayout;
        private View materialsList;
        /// <summary>
        /// Together with currentListItem and currentTooltipIndicator this describes the open
        /// tooltip; the tooltip is only added to or removed from the layout while all three are
        /// non-null.
        /// </summary>
        private TextView currentTooltip;
        private View currentListItem;
        private View currentTooltipIndicator;
        /// <summary>
        /// Maximum tooltip width in the coordinate layout's system units; ToggleMaterial multiplies
        /// it by ScaleRatio to get pixels.
        /// </summary>
        private readonly float maxWidthSystem = 345;
        private int paddingTextX;
        /// <summary>
        /// Gap in system units between a marker and its tooltip, and between the tooltip and the
        /// layout's top or bottom edge.
        /// </summary>
        private int tooltipMargin;
        /// <summary>
        /// Maps each marker view on the coordinate layout to its material so OnClick can find which
        /// material was tapped; rebuilt by InitViews and cleared in OnDestroyView.
        /// </summary>
        private Dictionary<View, LessonMaterial> viewLessonMaterialsDictionary;
        private float defaultTooltipTextUnit;

        /// <summary>
        /// Called when the fragment is created.
        /// </summary>
        /// <param name="savedInstanceState">The saved instance state.</param>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            tooltipMargin = Resources.GetInteger(Resource.Integer.tooltipMargin);
            paddingTextX = Resources.GetInteger(Resource.Integer.padding_text_x);
            // GetDimension returns a pixel value, which is why ToggleMaterial applies it with
            // ComplexUnitType.Px.
            defaultTooltipTextUnit = Resources.GetDimension(Resource.Dimension.default_tooltip_text_unit);
        }

        /// <summary>
        /// Called when the fragment view is created.
        /// </summary>
        /// <param name="inflater">The layout inflater.</param>
        /// <param name="container">The container view group.</param>
        /// <param name="savedInstanceState">The saved instance state.</param>
        /// <returns>The view for the fragment.</returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.LessonMaterialsListFragment, null);
        }

        /// <summary>
        /// Called when the fragment view is created and layout is set up.
        /// </summary>
        /// <param name="view">The fragment view.</param>
        /// <param name="savedInstanceState">The saved instance state.</param>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The views and markers are set up from here or from OnViewModelSet, whichever runs
            // once both the view and the view model exist.
            if (ViewModel is null) return;

            // InitViews must run first because InitCoordinateLayout writes into coordinateLayout
            // and the dictionary it creates.
            InitViews();
            InitCoordinateLayout();

            // Taps on the fragment view that no marker consumes reach OnTouch, which closes any
            // open tooltip.
            View.SetOnTouchListener(this);
        }

        /// <summary>
        /// Called when the view model is set.
        /// </summary>
        public override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Mirrors the guard in OnViewCreated so setup happens on whichever of the two
            // callbacks runs last.
            if (View is null) return;

            InitViews();
            InitCoordinateLayout();

            View.SetOnTouchListener(this);
        }

        /// <summary>
        /// Initializes the views.
        /// </summary>
        private void InitViews()
        {
            coordinateLayout = View.FindViewById<MvxCoordinateLayout>(Resource.Id.coordinateLayout);
            materialsLinearLayout = View.FindViewById<MvxClickableLinearLayout>(Resource.Id.materials);
            toolsLinearLayout = View.FindViewById<MvxClickableLinearLayout>(Resource.Id.tools);
            materialsList = View.FindViewById<View>(Resource.Id.materials_list);

            // Both lists share one handler; the event supplies the clicked row view and its bound
            // data object.
            materialsLinearLayout.ItemClick += OnMaterialClick;
            toolsLinearLayout.ItemClick += OnMaterialClick;

            // A fresh dictionary on each setup keeps markers from an earlier view out of lookups.
            viewLessonMaterialsDictionary = new Dictionary<View, LessonMaterial>();
        }

        /// <summary>
        /// Called when the fragment view is destroyed.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Unhooking the row handlers stops the destroyed view's lists from calling back into
            // this fragment.
            viewLessonMaterialsDictionary.Clear();

            materialsLinearLayout.ItemClick -= OnMaterialClick;
            toolsLinearLayout.ItemClick -= OnMaterialClick;

            materialsLinearLayout = null;
            toolsLinearLayout = null;
            coordinateLayout = null;
        }


        /// <summary>
        /// Closes any open tooltip, then lets a parent fragment that is itself a touch listener
        /// decide the result; without one the touch is consumed by returning true.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (currentTooltip != null)
            {
                CloseExistingTooltip();
            }
            return ParentFragment is View.IOnTouchListener listener? listener.OnTouch(v,e) : true;
        }

        /// <summary>
        /// Initializes the coordinate layout.
        /// </summary>
        private void InitCoordinateLayout()
        {
            // Materials are placed before tools; both kinds share the same layout, dictionary and
            // click handling.
            foreach (var material in ViewModel.LessonMaterials)
            {
                AddLessonMaterial(material);
            }

            foreach (var tool in ViewModel.Tools)
            {
                AddLessonMaterial(tool);
            }
        }

        /// <summary>
        /// Adds a lesson material to the coordinate layout.
        /// </summary>
        /// <param name="material">The lesson material.</param>
        private void AddLessonMaterial(LessonMaterial material)
        {
            // Each marker gets this fragment as its click listener, so marker taps arrive in
            // OnClick; Dictionary.Add throws if the same view is already a key.
            var view = coordinateLayout.Add(material, material.X, material.Y);
            view.SetOnClickListener(this);
            viewLessonMaterialsDictionary.Add(view, material);
        }

        /// <summary>
        /// Handles the click event of a material.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void OnMaterialClick(object sender, MvxClickableLinearLayout.ItemClickEventArgs e)
        {
            // A row click finds the marker for the row's material through GetViewFor and toggles
            // the tooltip with the row as the highlighted list item.
            var view = e.View;
            var lessonMaterial = e.DataObject as LessonMaterial;

            var materialView = coordinateLayout.GetViewFor(lessonMaterial);
            ToggleMaterial(view, materialView, lessonMaterial);
        }

        /// <summary>
        /// Handles the click event of a coordinate layout item.
        /// </summary>
        /// <param name="v">The clicked view.</param>
        public void OnClick(View v)
        {
            // Closing first clears currentListItem, so clicking the marker of the open tooltip
            // closes it and ToggleMaterial then shows it again.
            if (currentTooltip != null)
            {
                CloseExistingTooltip();
            }

            if (v == null) return;

            if (viewLessonMaterialsDictionary.TryGetValue(v, out var lessonMaterial))
            {
                // GetPosition gives -1 for a material not in that list; a material found among the
                // materials uses its materials row, otherwise the tools row at toolPosition is
                // used.
                var materialPosition = ViewModel.LessonMaterials.GetPosition(lessonMaterial);
                var toolPosition = ViewModel.Tools.GetPosition(lessonMaterial);
                View listItem = null;
                if (materialPosition != -1)
                {
                    listItem = materialsLinearLayout.GetChildAt(materialPosition);
                }
                else
                {
                    listItem = toolsLinearLayout.GetChildAt(toolPosition);
                }

                ToggleMaterial(listItem, v, lessonMaterial);
            }
        }

        /// <summary>
        /// Toggles the material view.
        /// </summary>
        /// <param name="listItem">The list item view.</param>
        /// <param name="tooltipIndicator">The tooltip indicator view.</param>
        /// <param name="lessonMaterial">The lesson material.</param>
        private void ToggleMaterial(View listItem, View tooltipIndicator, LessonMaterial lessonMaterial)
        {
            // A repeated row click on the row that already owns the tooltip does nothing, leaving
            // the tooltip open.
            if (listItem == currentListItem)
                return;

            // Must run before the fields are reassigned, because closing uses the old row, marker
            // and tooltip to reset icons and remove the view.
            CloseExistingTooltip();

            currentListItem = listItem;
            currentTooltipIndicator = tooltipIndicator;

            var x = lessonMaterial.X;
            var y = lessonMaterial.Y;

            // Items without positive coordinates show no tooltip, yet row and marker stay recorded
            // as current; with currentTooltip null nothing is highlighted.
            if (x <= 0 || y <= 0) return;

            var layoutParams = new CoordinateLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            TooltipHelper.TooltipOrientation tooltype;

            // Pixel sizes are divided by ScaleRatio to get system units that match material.X and
            // Y; for example ScaleRatio 2 and a 600 px list give 300 units.
            var materialListWidth = 1d * materialsList.Width / coordinateLayout.ScaleRatio;
            var indicatorHeight = UIHelper.ConvertToInt(tooltipIndicator.Height / coordinateLayout.ScaleRatio);
            var indicatorWidth = UIHelper.ConvertToInt(tooltipIndicator.Width / coordinateLayout.ScaleRatio);

            // center is half the width not taken by the list, so the threshold below equals
            // (SystemWidth + listWidth) / 2; with SystemWidth 1000 and list 300 that is 350 + 300
            // = 650 units.
            var center = (coordinateLayout.SystemWidth - materialListWidth) / 2d;
            if (x < materialListWidth + center)
            {
                tooltype = TooltipHelper.TooltipOrientation.Left;
                // The tooltip's left edge is moved past the marker; for x 400, indicator width 40
                // and margin 10 it starts at 450.
                x += indicatorWidth + tooltipMargin;
                layoutParams.HorizontalPivot = CoordinateLayout.HorizontalPivot.Left;
                layoutParams.VerticalPivot = CoordinateLayout.VerticalPivot.Center;
            }
            else
            {
                tooltype = TooltipHelper.TooltipOrientation.Right;
                // Markers at or past the threshold anchor the tooltip's right edge one margin to
                // the left of x.
                x -= tooltipMargin;
                layoutParams.HorizontalPivot = CoordinateLayout.HorizontalPivot.Right;
                layoutParams.VerticalPivot = CoordinateLayout.VerticalPivot.Center;
            }
            // With a centered vertical pivot, the tooltip's middle sits half an indicator below y;
            // for y 200 and height 30 that is 215.
            layoutParams.Y = UIHelper.ConvertToInt(y + indicatorHeight / 2d);
            layoutParams.X = UIHelper.ConvertToInt(x);

            var commentText = GetTooltipText(lessonMaterial);

            // The tooltip is created with empty text and then given the spannable text so the
            // spans survive.
            currentTooltip = TooltipHelper.GetTooltip(Context, string.Empty, tooltype, 1f);
            currentTooltip.TextFormatted = commentText;

            currentTooltip.SetTextSize(global::Android.Util.ComplexUnitType.Px, defaultTooltipTextUnit);

            var realMaxWidth = coordinateLayout.ScaleRatio * maxWidthSystem;
            // Twice the smaller distance to the top or bottom edge, minus the margin, keeps a
            // tooltip centered on y inside the layout; for SystemHeight 800, y 200, margin 10 and
            // ScaleRatio 2 this is (200 - 10) * 2 * 2 = 760 px.
            var realMaxHeight = coordinateLayout.ScaleRatio * (Math.Min(y, coordinateLayout.SystemHeight - y) - tooltipMargin) * 2;

            currentTooltip.SetMaxWidth(UIHelper.ConvertToInt(realMaxWidth));
            currentTooltip.SetMaxHeight(UIHelper.ConvertToInt(realMaxHeight));

            currentTooltip.LayoutParameters = layoutParams;

            // All three current fields are set at this point, so the guard in
            // SetCurrentTooltipState lets the tooltip be added.
            ShowTooltip();
        }

        /// <summary>
        /// Shows the tooltip.
        /// </summary>
        private void ShowTooltip()
        {
            SetCurrentTooltipState(true);
        }

            /// <summary>
        /// Closes the existing tooltip.
        /// </summary>
        private void CloseExistingTooltip()
        {
            // The view state is reset before the references are dropped; clearing them first would
            // make SetCurrentTooltipState skip and leave the tooltip on screen.
            SetCurrentTooltipState(false);
            currentListItem = null;
            currentTooltip = null;
            currentTooltipIndicator = null;
        }

        /// <summary>
        /// Sets the state of the current tooltip.
        /// </summary>
        /// <param name="enabled">True to enable the tooltip, false to disable.</param>
        private void SetCurrentTooltipState(bool enabled)
        {
            // When no tooltip is open this guard turns both showing and closing into no-ops.
            if (currentListItem != null && currentTooltip != null && currentTooltipIndicator != null)
            {
                SetListItemState(currentListItem, enabled);
                SetTooltipIndicatorState(currentTooltipIndicator, enabled);

                if (enabled)
                {
                    coordinateLayout.AddView(currentTooltip);
                }
                else
                {
                    coordinateLayout.RemoveView(currentTooltip);
                }
            }
        }

        /// <summary>
        /// Sets the state of the list item view.
        /// </summary>
        /// <param name="view">The view to set the state for.</param>
        /// <param name="enabled">True to enable the state, false to disable.</param>
        private void SetListItemState(View view, bool enabled)
        {
            // The row's icon child shows the anchor drawable while its tooltip is open and
            // anchor_white otherwise; the row must contain a view with Resource.Id.icon.
            var iconBackground = enabled ? Resource.Drawable.anchor : Resource.Drawable.anchor_white;
            view.FindViewById(Resource.Id.icon).SetBackgroundResource(iconBackground);
        }

        /// <summary>
        /// Sets the state of the tooltip indicator view.
        /// </summary>
        /// <param name="view">The view to set the state for.</param>
        /// <param name="enabled">True to enable the state, false to disable.</param>
        private void SetTooltipIndicatorState(View view, bool enabled)
        {
            // The marker likewise needs an icon child, switched to the highlight drawable while
            // its tooltip is open.
            var iconBackground = enabled ? Resource.Drawable.lesson_modal_indicator_highlight : Resource.Drawable.lesson_modal_indicator;
            view.FindViewById(Resource.Id.icon).SetBackgroundResource(iconBackground);
        }

        /// <summary>
        /// Gets the tooltip text for a lesson material.
        /// </summary>
        /// <param name="lessonMaterial">The lesson material.</param>
        /// <returns>The tooltip text.</returns>
        private SpannableStringBuilder GetTooltipText(LessonMaterial lessonMaterial)
        {
            // Sections are appended in a fixed order: title with description, other option, then a
            // where-to-buy header with one underlined link line per purchase option; each section
            // ends in a newline.
            var spannableStrings = new List<SpannableString>();

            if (!string.IsNullOrEmpty(lessonMaterial.Description))
            {
                // The title gets its own newline so the description starts on a new line; Text
                // "Glue" and Description "Any kind" give "Glue\nAny kind\n", with the large span
                // over 0 to 5 and the small span over 5 to 13.
                spannableStrings.Add(BuildFormattedText(lessonMaterial.Text + "\n", lessonMaterial.Description));
            }
            else
            {
                // Without a description the title is passed alone and only the trailing newline
                // follows it.
                spannableStrings.Add(BuildFormattedText(lessonMaterial.Text, ""));
            }

            if (!string.IsNullOrEmpty(lessonMaterial.AlternativeOptions))
            {
                spannableStrings.Add(BuildFormattedText("OTHER OPTION:\n", lessonMaterial.AlternativeOptions));
            }

            // PurchaseOptions must not be null here; an empty collection simply omits the header
            // and links.
            if (lessonMaterial.PurchaseOptions.Count > 0)
            {
                var purchaseOptionsText = new SpannableString("WHERE TO BUY:\n");
                purchaseOptionsText.SetSpan(
                    new StyleSpan(ThemeManager.GetFont(Resources.Assets, ThemeManager.Font.Main).Style),
                    0,
                    purchaseOptionsText.Length(),
                    SpanTypes.User);

                purchaseOptionsText.SetSpan(
                    new RelativeSizeSpan(ThemeManager.GetFontSize(22f, ThemeManager.Font.Main)),
                    0,
                    purchaseOptionsText.Length(),
                    SpanTypes.User);

                purchaseOptionsText.SetSpan(
                    new ForegroundColorSpan(Color.White),
                    0,
                    purchaseOptionsText.Length(),
                    SpanTypes.User);

                spannableStrings.Add(purchaseOptionsText);

                foreach (var purchaseOption in lessonMaterial.PurchaseOptions)
                {
                    // Each option becomes one line whose whole length carries a URLSpan with the
                    // option's Url, shown white, underlined and in the smaller secondary size.
                    var text = new SpannableString(purchaseOption.Description + "\n");
                    text.SetSpan(
                        new URLSpan(purchaseOption.Url),
                        0,
                        text.Length(),
                        SpanTypes.User);

                    text.SetSpan(
                        new ForegroundColorSpan(Color.White),
                        0,
                        text.Length(),
                        SpanTypes.User);

                    text.SetSpan(
                        new StyleSpan(ThemeManager.GetFont(Resources.Assets, ThemeManager.Font.Secondary).Style),
                        0,
                        text.Length(),
                        SpanTypes.User);

                    text.SetSpan(
                        new RelativeSizeSpan(ThemeManager.GetFontSize(15f, ThemeManager.Font.Secondary)),
                        0,
                        text.Length(),
                        SpanTypes.User);

                    text.SetSpan(
                        new UnderlineSpan(),
                        0,
                        text.Length(),
                        SpanTypes.User);

                    spannableStrings.Add(text);
                }
            }

            // Appending SpannableStrings to the builder keeps each section's spans on its own
            // range.
            var builder = new SpannableStringBuilder();
            for (var i = 0; i < spannableStrings.Count; i++)
            {
                builder.Append(spannableStrings[i]);
            }
            return builder;
        }

        /// <summary>
        /// Builds the formatted text.
        /// </summary>
        /// <param name="title">The title text.</param>
        /// <param name="text">The text.</param>
        /// <returns>The formatted text.</returns>
        private SpannableString BuildFormattedText(string title, string text)
        {
            // White covers the whole string, the 22 size only the title and the 15 size only the
            // text, so the final newline carries color alone; an empty text gives a zero-length
            // second span.
            var comment = title + text + "\n";
            var commentText = new SpannableString(comment);

            commentText.SetSpan(
                new ForegroundColorSpan(Color.White),
                0,
                comment.Length,
                SpanTypes.User);

            commentText.SetSpan(
                new RelativeSizeSpan(ThemeManager.GetFontSize(22f, ThemeManager.Font.Main)),
                0,
                title.Length,
                SpanTypes.User);

            commentText.SetSpan(
                new RelativeSizeSpan(ThemeManager.GetFontSize(15f, ThemeManager.Font.Secondary)),
                title.Length,
                title.Length + text.Length,
                SpanTypes.User);

            return commentText;
        }
    }
}
