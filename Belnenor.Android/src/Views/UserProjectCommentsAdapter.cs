/*
 * Comments list adapter that ignores the template id it is given and always inflates
 * CustomCommentCellLayout for each item, leaving view reuse and data binding to MvxAdapter's base
 * GetBindableView.
 */
using Android.Content;
using Android.Views;
using Belnenor.Android.Extensions.CustomBindings;
using Belnenor.Android.General;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using Belnenor.Common;

namespace Belnenor.Android.Views
{
    public class UserProjectCommentsAdapter : MvxAdapter
    {
        public UserProjectCommentsAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {}

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.CustomCommentCellLayout);
        }
    }
}
