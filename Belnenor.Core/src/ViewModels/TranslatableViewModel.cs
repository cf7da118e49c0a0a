/*
 * Gives view models localized text lookup, in a plain and a parameterized form. Each form builds a
 * binder over the "Shared" text type on every access and looks keys up through it.
 */
using MvvmCross.Localization;
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    public class TranslatableViewModel : MvxViewModel
    {
        public IMvxLanguageBinder TextSource
        {
            get
            {
                return new MvxLanguageBinder("", "Shared");
            }
        }

        public string GetText(string key)
        {
            return this.TextSource.GetText(key);
        }
    }

    public class TranslatableViewModel<T> : MvxViewModel<T>
    {
        /// <summary>
        /// The body is empty, so the navigation parameter is discarded unless a subclass overrides
        /// Prepare.
        /// </summary>
        public override void Prepare(T parameter)
        {
        }

        public IMvxLanguageBinder TextSource
        {
            get
            {
                return new MvxLanguageBinder("", "Shared");
            }
        }

        public string GetText(string key)
        {
            return this.TextSource.GetText(key);
        }
    }
}
