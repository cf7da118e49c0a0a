/*
 * Registers a fragment host per view model type and checks registration.
 */
using System;

namespace Belnenor.Android.General.Presenter
{
    public interface IFragmentPresenter
    {
        void Register(Type viewModelType, IFragmentHost host);
        bool Contains(Type viewModelType);
    }
}
