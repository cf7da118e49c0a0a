// Stands in for MvvmCross value converters and data binding (MvvmCross is not served here): written from
// Belnenor's callers (001 Setup, Extensions/CustomConverters, Extensions/CustomBindings, Widgets/Mvx).
// Nothing is drawn here, so nothing binds views by itself: the registries keep what the setup registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }

    /// <summary>Value converters by the name bind expressions use.</summary>
    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        readonly Dictionary<string, IMvxValueConverter> converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter) => converters[name] = converter;
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target) => Target = target;

        public object Target { get; private set; }

        public abstract Type TargetType { get; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
                Target = null;
        }
    }

    /// <summary>Target binding whose subclasses set each value on the target in SetValueImpl.</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target) : base(target) { }

        protected abstract void SetValueImpl(object target, object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxPluginTargetBindingFactory
    {
    }

    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);
    }

    /// <summary>Builds a custom binding, named targetName, on targets of type TTarget.</summary>
    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        readonly string targetName;
        readonly Func<TTarget, IMvxTargetBinding> targetBindingCreator;

        public MvxCustomBindingFactory(string targetName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            this.targetName = targetName;
            this.targetBindingCreator = targetBindingCreator;
        }
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        readonly List<IMvxPluginTargetBindingFactory> factories = new List<IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory) => factories.Add(factory);
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>A data context and the bindings made against it, disposed by ClearAllBindings.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<IDisposable> bindings = new List<IDisposable>();

        public MvxBindingContext(object dataContext = null) => DataContext = dataContext;

        public object DataContext { get; set; }

        public void AddBinding(IDisposable binding) => bindings.Add(binding);

        public void ClearAllBindings()
        {
            foreach (var binding in bindings)
                binding.Dispose();
            bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
    }
}

namespace MvvmCross.Binding.Extensions
{
    /// <summary>List helpers over a plain IEnumerable (bound item sources).</summary>
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable source)
        {
            if (source is ICollection collection)
                return collection.Count;
            var count = 0;
            foreach (var item in source)
                count++;
            return count;
        }

        public static object ElementAt(this IEnumerable source, int position)
        {
            if (source is IList list)
                return list[position];
            foreach (var item in source)
                if (position-- == 0)
                    return item;
            throw new ArgumentOutOfRangeException(nameof(position));
        }

        /// <summary>Position of the item in the source, -1 when it is not there.</summary>
        public static int GetPosition(this IEnumerable source, object item)
        {
            var position = 0;
            foreach (var candidate in source)
            {
                if (Equals(candidate, item))
                    return position;
                position++;
            }
            return -1;
        }
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>Marks a bindable property whose bound value is dropped after binding.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute { }
}
