// Stands in for MvvmCross view models (MvvmCross is not served here): written from Belnenor's callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel : INotifyPropertyChanged { }

    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    /// <summary>Values handed with a navigation request.</summary>
    public interface IMvxBundle { }

    public abstract class MvxViewModel : IMvxViewModel
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises PropertyChanged for the property named by the expression (() => Prop).</summary>
        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var member = body as MemberExpression
                ?? throw new ArgumentException("The expression must name a property", nameof(property));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(member.Member.Name));
            return Task.CompletedTask;
        }
    }

    public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    /// <summary>What a presenter is asked to show: the view model type and, once built, its instance.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterValues, IMvxBundle presentationValues)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterValues;
            PresentationValues = presentationValues;
        }

        public Type ViewModelType { get; }
        public IMvxBundle ParameterValues { get; }
        public IMvxBundle PresentationValues { get; }
        /// <summary>The view model the navigation service built (and prepared); null when only the type is asked for.</summary>
        public IMvxViewModel ViewModelInstance { get; set; }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs);
    }

    /// <summary>Hands back the instance the request carries, else builds the view model through IoC.</summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs)
            => request.ViewModelInstance ?? (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(request.ViewModelType);
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize() { }

        /// <summary>Registers the app start that opens TViewModel first.</summary>
        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
            => Mvx.IoCProvider.RegisterSingleton<IMvxAppStart>(
                () => new MvxAppStart<TViewModel>(Mvx.IoCProvider.Resolve<IMvxNavigationService>()));
    }

    public interface IMvxAppStart
    {
        void Start();
    }

    /// <summary>Opens the first screen: navigates to TViewModel and waits until it is shown.</summary>
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        readonly IMvxNavigationService navigationService;

        public MvxAppStart(IMvxNavigationService navigationService) => this.navigationService = navigationService;

        public void Start() => navigationService.Navigate<TViewModel>().GetAwaiter().GetResult();
    }
}
