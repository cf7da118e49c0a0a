/*
 * A fragment for a single comment, bound to a CommentViewModel, that inflates the comment item
 * layout.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using Belnenor.Core.ViewModels;

namespace Belnenor.Android
{
    public class UserProjectCommentFragment : MvxFragment<CommentViewModel>
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view is not attached to the container here, because the fragment manager adds
            // it.
            return inflater.Inflate(Resource.Layout.fragment_userproject_comment_item, container, false);
        }
    }
}
