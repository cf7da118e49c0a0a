/*
 * A lesson group section that inflates a layout with a title, a section arrow and a container for
 * cells. AddCell creates a GroupCellView, appends it to the container and returns it so the caller
 * can configure it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Belnenor.Android.Widgets.Lesson
{
    public class GroupView
    {
        private readonly Context context;
        private TextView title;
        private LinearLayout groupCellContainer;
        private View view;
        private View groupSectionArrowView;

        public View View => view;

        public string Title
        {
            set
            {                
                title.Text = value;
                // Only an exact empty string hides the title and arrow; null does not. A later
                // non-empty title does not make them visible again.
                if (value == string.Empty)
                    SetEmptyGroup();
            }
        }

        public GroupView(Context context, ViewGroup root)
        {
            this.context = context;
            view = LayoutInflater.From(context).Inflate(Resource.Layout.LessonGroupView, root, false);
            title = view.FindViewById<ExtendedTextView>(Resource.Id.lessonName);
            ThemeManager.ApplyFont(title, ThemeManager.Font.Main);
            groupCellContainer = view.FindViewById<LinearLayout>(Resource.Id.groupCellContainer);
            groupSectionArrowView = view.FindViewById(Resource.Id.groupSectionArrowView);
        }

        public GroupCellView AddCell()
        {
            // The container serves as the inflation root so the cell gets matching layout params,
            // and the cell's view is then added to it here.
            var groupCellView = new GroupCellView(context, groupCellContainer);
            groupCellContainer.AddView(groupCellView.View);
            return groupCellView;
        }

        private void SetEmptyGroup()
        {
            title.Visibility = ViewStates.Gone;
            groupSectionArrowView.Visibility = ViewStates.Gone;
        }
    }
}
