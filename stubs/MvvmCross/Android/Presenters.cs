// Stands in for MvvmCross's Android view presenter (MvvmCross is not served here): written from Belnenor's
// FragmentPresenter, which derives from it and routes its registered view models to fragment hosts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter { }

    /// <summary>
    /// Shows a view model by starting its activity: the activity class among the view assemblies whose ViewModel
    /// property has the view model's type. The intent hands the view model instance to the activity.
    /// Close finishes the live activity showing that view model.
    /// </summary>
    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        readonly IEnumerable<Assembly> androidViewAssemblies;
        Dictionary<Type, Type> activityTypes;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies) => this.androidViewAssemblies = androidViewAssemblies;

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            Application.Context.StartActivity(CreateIntentForRequest(request));
            return Task.FromResult(true);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var activity = MvxActivity.Live.LastOrDefault(a => a.ViewModel == viewModel && !a.IsFinishing);
            activity?.Finish();
            return Task.FromResult(activity != null);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, FindActivityType(request.ViewModelType));
            intent.AddFlags(ActivityFlags.NewTask);
            if (request.ViewModelInstance != null)
                intent.PutExtra(MvxViewModelCache.IntentKey, MvxViewModelCache.Add(request.ViewModelInstance));
            return intent;
        }

        Type FindActivityType(Type viewModelType)
        {
            activityTypes ??= androidViewAssemblies.Distinct()
                .SelectMany(a => a.GetTypes())
                .Where(t => !t.IsAbstract && typeof(Activity).IsAssignableFrom(t) && MvxViewModelTypes.Of(t) != null)
                .GroupBy(t => MvxViewModelTypes.Of(t))
                .ToDictionary(g => g.Key, g => g.First());
            return activityTypes.TryGetValue(viewModelType, out var activityType) ? activityType
                : throw new KeyNotFoundException($"No activity shows {viewModelType.FullName}");
        }
    }
}
