/*
 * Binding that makes clicking a course kit in an MvxListView open a sliding popup for that kit.
 * Setting any value installs the stored command as the list's ItemClick, and disposing clears it.
 * OpenKit resolves course data and user state, fills a ShopKitViewModel with the kit's id and
 * course name, and shows the popup with the kit layout.
 */
using Belnenor.Android.General;
using Belnenor.Android.Widgets.SlidingPopup;
using Belnenor.Core;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Services.Managers;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Windows.Input;

namespace Belnenor.Android.Extensions.CustomBindings
{
  public class KitClickBinding : MvxAndroidTargetBinding
  {
    private readonly MvxListView target;
    private ICommand itemSelectedCommand;

    public KitClickBinding(object target) : base(target)
    {
      this.target = target as MvxListView;
      // One command is created per binding and reused on every update.
      itemSelectedCommand = new MvxCommand<CourseKitViewModel>(OpenKit);
    }

    public override Type TargetType => typeof(object);

    protected override void SetValueImpl(object target, object value)
    {
      // The bound value is ignored; each update reassigns the same command.
      this.target.ItemClick = this.itemSelectedCommand;
    }

    protected override void Dispose(bool isDisposing)
    {
      // Clearing the handler stops clicks from reaching this binding after it is disposed.
      this.target.ItemClick = null;
      base.Dispose(isDisposing);
    }

    public void OpenKit(CourseKitViewModel viewModel)
    {
      ICoursesData coursesData = IoCWrapper.Resolve<ICoursesData>();
      IUserState userState = IoCWrapper.Resolve<IUserState>();
      ShopKitViewModel slideViewModel = new ShopKitViewModel(coursesData, userState);
      slideViewModel.SetKitData(viewModel.Id, viewModel.CourseName, "");
      new KitMvxSlidingPopUp(target.Context, Resource.Layout.layout_kit_sliding_pop_up_view, slideViewModel).Show();
    }
  }
}
