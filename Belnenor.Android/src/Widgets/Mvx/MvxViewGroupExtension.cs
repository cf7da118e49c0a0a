/*
 * Keeps an IMvxViewGroup's Bindings list in step with its children. Adding records an item,
 * removing a child clears and drops the item whose View it is, and removing all clears every
 * binding context before emptying the list.
 */
using Android.Views;
using System.Linq;

namespace Belnenor.Android.Widgets.Mvx
{
    public static class MvxViewGroupExtension
    {
        public static void AddBinding(this IMvxViewGroup viewGroup, MvxViewItem item)
        {
            viewGroup.Bindings.Add(item);
        }

        public static void RemoveChildBinding(this IMvxViewGroup viewGroup, View child)
        {
            // A child with no entry is ignored; SingleOrDefault throws if two entries share the
            // view.
            var wrapperToRemove = viewGroup.Bindings.Where(b => b.View == child).SingleOrDefault();
            if (wrapperToRemove != null)
            {
                wrapperToRemove.BindingContext.ClearAllBindings();
                viewGroup.Bindings.Remove(wrapperToRemove);
            }
        }

        public static void RemoveAllBindings(this IMvxViewGroup viewGroup)
        {
            viewGroup.Bindings.ForEach(item => { item.BindingContext.ClearAllBindings(); });
            viewGroup.Bindings.Clear();
        }
    }
}
