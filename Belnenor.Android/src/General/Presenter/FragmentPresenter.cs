/*
 * Routes view model show and close requests. Any view model type that has a registered fragment
 * host is handled by that host, and every other type falls back to the MvvmCross activity
 * presenter. Hosts are matched by exact runtime type, so a subclass of a registered view model
 * type goes to the default presenter. Two specific view models reuse their existing activity
 * instead of stacking a new copy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using Belnenor.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace Belnenor.Android.General.Presenter
{
    public class FragmentPresenter : MvxAndroidViewPresenter, IFragmentPresenter
    {
        /// <summary>
        /// Keys are exact view model types, and each type has at most one host.
        /// </summary>
        private Dictionary<Type, IFragmentHost> fragmentHosts = new Dictionary<Type, IFragmentHost>();

        public FragmentPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        public void Register(Type viewModelType, IFragmentHost host)
        {
            // The indexer replaces any host already registered for the same type, so the last
            // registration wins.
            this.fragmentHosts[viewModelType] = host;
        }

        public bool Contains(Type viewModelType)
        {
            return this.fragmentHosts.ContainsKey(viewModelType);
        }

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = base.CreateIntentForRequest(request);
            if (request.ViewModelType == typeof(MainScreenViewModel))
            {
                // ClearTop together with SingleTop brings an existing instance of the activity
                // forward and finishes the activities above it, instead of creating a second
                // instance.
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
            }
            if (request.ViewModelType == typeof(CongratulationViewModel))
            {
                intent.AddFlags(ActivityFlags.ClearTop);
                intent.AddFlags(ActivityFlags.SingleTop);
            }
            return intent;
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            if (fragmentHosts.TryGetValue(request.ViewModelType, out var host))
            {
                return host.Show(request);
            }
            else
            {
                return base.Show(request);
            }
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            // GetType returns the runtime type, which must equal the registered key exactly.
            if (fragmentHosts.TryGetValue(viewModel.GetType(), out var host))
            {
                return host.Close(viewModel);
            }
            return base.Close(viewModel);
        }
    }
}
