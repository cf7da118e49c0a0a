/*
 * Helpers for Android views: a bounds-change test, applying a custom font attribute, a
 * breadth-first search by tag, finding a child's index, and removing global layout listeners
 * across API levels. ParseAttributes reads a font index from XML attributes and passes it through
 * SetFont to ThemeManager.ApplyFont; the other methods stand alone.
 */
using Android.Content;
using Belnenor.Common;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Java.Util;
using Java.Lang;
using Android.Util;

namespace Belnenor.Android.Extensions
{
    public static class ViewExtensions
    {
        public static bool HasChanged(this View.LayoutChangeEventArgs args)
        {
            // Returns true when any edge moved; a layout pass that keeps the same bounds returns
            // false.
            if (args.OldLeft != args.Left ||
                args.OldTop != args.Top ||
                args.OldRight != args.Right ||
                args.OldBottom != args.Bottom)
            {
                return true;
            }

            return false;
        }

        public static void ParseAttributes(this TextView textView, Context context, IAttributeSet attrs)
        {
            // Reads the custom fonttype attribute of the TextView styleable; -1 is the default
            // when the attribute is absent.
            TypedArray typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.TextView);
            int typefaceIndex = -1;
            try
            {
                typefaceIndex = typedArray.GetInt(Resource.Styleable.TextView_fonttype, typefaceIndex);
            }
            finally
            {
                // Recycle sits in finally so the TypedArray is returned even when reading it
                // throws.
                typedArray.Recycle();
            }

            if (typefaceIndex != -1)
            {
                // The attribute's integer is cast straight to ThemeManager.Font, so the XML values
                // must match the enum's numbering.
                var typeFace = (ThemeManager.Font)typefaceIndex;
                SetFont(textView, typeFace);
            }
        }

        public static void SetFont(this TextView textView, ThemeManager.Font font)
        {
            ThemeManager.ApplyFont(textView, font);
        }

        /// <summary>
        /// Breadth first search searching by TAG insted by ID as compared to View.FindViewById
        /// </summary>
        public static View FindChildWithTag(this View view, object tag)
        {
            // The search starts with the view itself, so the root can match, and it visits level
            // by level, so the shallowest match is returned.
            var queue = new Queue<View>();
            queue.Enqueue(view);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                // Only tags that are Java char sequences can match, and their text must equal tag
                // as a .NET string; a tag argument that is not a string never matches.
                if (current.Tag  is ICharSequence tagText && tagText.ToString()?.Equals(tag) == true)
                {
                    queue.Clear();
                    return current;
                }

                // Only view groups add children to the queue; leaf views end their branch.
                if (current is ViewGroup)
                {
                    var viewGroup = current as ViewGroup;
                    var childCount = viewGroup.ChildCount;
                    for (var i = 0; i < childCount; i++)
                    {
                        queue.Enqueue(viewGroup.GetChildAt(i));
                    }
                }
            }

            queue.Clear();
            return null;
        }

        public static int GetPositionOfChild(this ViewGroup viewGroup, View view)
        {
            // Compares by reference and returns the first index that holds the view.
            var count = viewGroup.ChildCount;
            for (var i = 0; i < count; i++)
            {
                if (viewGroup.GetChildAt(i) == view)
                {
                    return i;
                }
            }

            // Throws a Java RuntimeException instead of returning -1 when the view is not a direct
            // child.
            throw new RuntimeException("Child not found in ViewGroup");
        }

        public static void RemoveGlobalListener(this View view, ViewTreeObserver.IOnGlobalLayoutListener globalLayoutListener)
        {
            // API 16 renamed the removal method, so older versions call the earlier name.
            if ((int)Build.VERSION.SdkInt < 16)
            {
                view.ViewTreeObserver.RemoveGlobalOnLayoutListener(globalLayoutListener);
            }
            else
            {
                view.ViewTreeObserver.RemoveOnGlobalLayoutListener(globalLayoutListener);
            }
        }
    }
}
