using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;

using MvxViewPager.Droid.Adapters;

namespace Belnenor.Android.Widgets.ViewPagerActiveFragment
{
    /// <summary>
    /// This class will handle current fragment selection and notify selected and unselected fragments.
    /// </summary>
    public class ViewPagerActiveFragmentController
    {
        private MvxViewPagerFragmentAdapter adapter;
        /// <summary>
        /// Holds the last selected index. The value -1 means no page has been selected yet.
        /// </summary>
        private int currentPosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewPagerActiveFragmentController"/> class.
        /// </summary>
        public ViewPagerActiveFragmentController(MvxViewPagerFragmentAdapter adapter)
        {
            this.currentPosition = -1;
            this.adapter = adapter;
        }

        /// <summary>
        /// Called when current fragment is being selected and the adapter has data we need.
        /// Marks fragment as selected and deselected all others.
        /// </summary>
        /// <param name="position">The index of a selected fragment.</param>
        public void OnPageSelected(int position)
        {
            // The previous page is notified before the new one. On the first call the index is -1
            // and the range check skips it.
            this.NotifyNeighbourDeselected(this.currentPosition);

            this.currentPosition = position;
            var fragment = this.adapter.GetItem(position);
            // A fragment that is not yet added is not notified, and this class does not notify it
            // later. If the same page is selected twice, it is unselected and then selected again.
            if (fragment is IViewPagerSelectedFragment && fragment.IsAdded)
            {
                ((IViewPagerSelectedFragment)fragment).OnSelected();
            }
        }

        private void NotifyNeighbourDeselected(int position)
        {
            // The remembered index can be out of range if the adapter has shrunk since it was
            // stored.
            if (position < 0 || position >= this.adapter.Count)
            {
                return;
            }
            var fragment = this.adapter.GetItem(position);
            if (fragment is IViewPagerUnselectedFragment && fragment.IsAdded)
            {
                ((IViewPagerUnselectedFragment)fragment).OnUnselected();
            }
        }
    }
}
