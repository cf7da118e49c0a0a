/*
 * Resolves services from the MvvmCross IoC provider, either generically or by a runtime Type whose
 * result is cast to T.
 */
using System;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Belnenor.Common
{
    public static class DefaultIoCWrapper
    {
        public static T Resolve<T>() where T : class
        {
            return Mvx.IoCProvider.Resolve<T>();
        }

        public static T Resolve<T>(Type type)
        {
            return (T)Mvx.IoCProvider.Resolve(type);
        }
    }
}
