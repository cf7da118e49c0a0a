// Stands in for MvvmCross value converters and data binding (MvvmCross is not served here): written from
// Belnenor's callers (Belnenor.Android Setup, Extensions/CustomConverters, Extensions/CustomBindings, Widgets/Mvx, the layouts'
// MvxBind). The registries keep what the setup registers; a binding (MvxBinding) keeps a target in step with a source
// path of its binding context's DataContext, through a converter and a target binding of the registries.
// The Android part (Android/Binding.cs) makes the bindings that a layout's MvxBind attributes describe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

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

        public IMvxValueConverter Find(string name)
            => converters.TryGetValue(name, out var converter) ? converter : throw new KeyNotFoundException($"No value converter named {name}");
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        void SetValue(object value);
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target) => Target = target;

        public object Target { get; private set; }

        public abstract Type TargetType { get; }

        public abstract void SetValue(object value);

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

        public override void SetValue(object value) => SetValueImpl(Target, value);

        protected abstract void SetValueImpl(object target, object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxPluginTargetBindingFactory
    {
        /// <summary>The binding named targetName on the target, null when this factory makes no such binding.</summary>
        IMvxTargetBinding CreateBinding(object target, string targetName);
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

        public IMvxTargetBinding CreateBinding(object target, string targetName)
            => targetName == this.targetName && target is TTarget typed ? targetBindingCreator(typed) : null;
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        readonly List<IMvxPluginTargetBindingFactory> factories = new List<IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory) => factories.Add(factory);

        /// <summary>The binding named targetName that a registered factory makes on the target, else null.</summary>
        public IMvxTargetBinding CreateBinding(object target, string targetName)
            => factories.Select(f => f.CreateBinding(target, targetName)).FirstOrDefault(b => b != null);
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

    /// <summary>A data context and the bindings made against it (each follows a new one), disposed by ClearAllBindings.</summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<MvxBinding> bindings = new List<MvxBinding>();
        object dataContext;

        public MvxBindingContext(object dataContext = null) => DataContext = dataContext;

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                MvxBinding[] current;
                lock (bindings) current = bindings.ToArray();
                foreach (var binding in current)
                    binding.SetDataContext(value);
            }
        }

        public void AddBinding(MvxBinding binding)
        {
            lock (bindings) bindings.Add(binding);
            binding.SetDataContext(dataContext);
        }

        public void ClearAllBindings()
        {
            MvxBinding[] current;
            lock (bindings)
            {
                current = bindings.ToArray();
                bindings.Clear();
            }
            foreach (var binding in current)
                binding.Dispose();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static void ClearAllBindings(this IMvxBindingContextOwner owner) => owner.BindingContext?.ClearAllBindings();
    }
}

namespace MvvmCross.Binding.Bindings
{
    /// <summary>One clause of an MvxBind expression: "Target SourcePath" with ", Converter=Name" when it has one.</summary>
    public sealed record MvxBindingDescription(string Target, string SourcePath, string Converter)
    {
        /// <summary>The clauses of an expression, separated by ';'. A path "." or none is the data context itself.</summary>
        public static IEnumerable<MvxBindingDescription> Parse(string expression)
        {
            foreach (var clause in expression.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var parts = clause.Split(',', StringSplitOptions.TrimEntries);
                var words = parts[0].Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                string converter = null;
                foreach (var option in parts.Skip(1))
                {
                    var pair = option.Split('=', 2, StringSplitOptions.TrimEntries);
                    converter = pair.Length == 2 && pair[0] == "Converter" ? pair[1] : throw new FormatException($"Unknown option '{option}' in '{clause}'");
                }
                yield return new MvxBindingDescription(words[0], words.Length > 1 ? words[1] : ".", converter);
            }
        }
    }

    /// <summary>
    /// Keeps a target in step with a source path of a data context: the path's value, through the converter, goes to
    /// the target binding, else to the target's property of the target name; a target event of that name (Click) runs
    /// the ICommand the path gives. The value follows the data context and the PropertyChanged of the object that
    /// holds the path's first property.
    /// </summary>
    public sealed class MvxBinding : IDisposable
    {
        readonly object target;
        readonly string[] path;
        readonly IMvxValueConverter converter;
        readonly IMvxTargetBinding targetBinding;
        readonly PropertyInfo property;
        readonly EventInfo targetEvent;
        readonly Delegate handler;
        object dataContext;
        INotifyPropertyChanged source;
        ICommand command;

        public MvxBinding(object target, MvxBindingDescription description, IMvxValueConverter converter, IMvxTargetBinding targetBinding)
        {
            this.target = target;
            this.converter = converter;
            this.targetBinding = targetBinding;
            path = description.SourcePath == "." ? new string[0] : description.SourcePath.Split('.');
            if (targetBinding != null)
                return;
            property = PropertyOf(target.GetType(), description.Target);
            if (property?.CanWrite == true)
                return;
            targetEvent = target.GetType().GetEvent(description.Target)
                ?? throw new InvalidOperationException($"{target.GetType().Name} has no {description.Target} to bind");
            handler = Delegate.CreateDelegate(targetEvent.EventHandlerType, this, GetType().GetMethod(nameof(OnTargetEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            targetEvent.AddEventHandler(target, handler);
        }

        public void SetDataContext(object value)
        {
            if (source != null)
                source.PropertyChanged -= OnSourceChanged;
            dataContext = value;
            source = path.Length > 0 ? value as INotifyPropertyChanged : null;
            if (source != null)
                source.PropertyChanged += OnSourceChanged;
            Update();
        }

        void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == path[0])
                Update();
        }

        void OnTargetEvent(object sender, EventArgs e)
        {
            if (command?.CanExecute(null) == true)
                command.Execute(null);
        }

        void Update()
        {
            if (dataContext == null)
                return;
            var value = dataContext;
            foreach (var name in path)
                value = value == null ? null : PropertyOf(value.GetType(), name)?.GetValue(value);
            if (converter != null)
                value = converter.Convert(value, targetBinding?.TargetType ?? property?.PropertyType ?? typeof(ICommand), null, CultureInfo.CurrentUICulture);
            if (targetBinding != null)
                targetBinding.SetValue(value);
            else if (property != null)
                property.SetValue(target, Coerce(value, property.PropertyType));
            else
                command = value as ICommand;
        }

        static object Coerce(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            return type == typeof(string) ? value.ToString() : Convert.ChangeType(value, type, CultureInfo.CurrentUICulture);
        }

        /// <summary>The most derived public property of that name (a property a subclass hides is not ambiguous).</summary>
        static PropertyInfo PropertyOf(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var found = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            if (source != null)
                source.PropertyChanged -= OnSourceChanged;
            source = null;
            dataContext = null;
            if (targetEvent != null)
                targetEvent.RemoveEventHandler(target, handler);
            targetBinding?.Dispose();
        }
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
