/*
 * MvvmCross target binding that starts the course button animation on a bound view whenever a
 * value is set, ignoring the value itself. It acts only when the view is visible and holds no
 * animation, so updates arriving while an animation is attached do not restart it.
 */
using Android.Views;
using Android.Views.Animations;
using Belnenor.Android.General;
using Belnenor.Common;
using System;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Belnenor.Android.Extensions.CustomBindings
{
  public class CourseButtonAnimationBinding : MvxAndroidTargetBinding
  {
    private IUserSettingsProvider userSettingsProvider;

    protected View View { get; }

    public CourseButtonAnimationBinding(object target) : base(target)
    {
      this.View = (View) target;
      // Resolved from the IoC container when the binding is built.
      this.userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
    }

    public override Type TargetType => typeof (View);

    protected override void SetValueImpl(object target, object value)
    {
      if (this.View.Visibility == ViewStates.Visible && this.View.Animation == null)
        this.View.StartAnimation(AnimationUtils.LoadAnimation(this.View.Context, Resource.Animation.course_button_animation));
    }
  }
}
