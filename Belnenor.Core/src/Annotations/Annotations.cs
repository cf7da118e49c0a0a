using System;

namespace Belnenor.Core.Annotations
{
    /// <summary>
    /// Indicates that the value of the marked element could be <c>null</c> sometimes,
    /// so the check for <c>null</c> is necessary before its usage.
    /// </summary>
    /// <example><code>
    /// [CanBeNull] public object Test() { return null; }
    /// public void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
    /// }
    /// </code></example>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
      AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
      AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that the value of the marked element could never be <c>null</c>.
    /// </summary>
    /// <example><code>
    /// [NotNull] public object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code></example>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
      AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
      AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that collection or enumerable value does not contain null elements.
    /// </summary>
    /// <example><code>
    /// [NotNull] [ItemNotNull]
    /// public object[] FooObjectCollection() { return null; } //Warnings on return and assignment
    /// </code></example>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
      AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemNotNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that collection or enumerable value can contain null elements.
    /// </summary>
    /// <example><code>
    /// [NotNull] [ItemCanBeNull]
    /// public object[] FooObjectCollection() { return null; } //Warnings on return and assignment
    /// </code></example>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
      AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class ItemCanBeNullAttribute : Attribute { }
 
    /// <summary>
    /// Indicates that the value of <c>null</c> could be interpreted
    /// as implicit not null reference depending on the application context. Disables nullable checks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
	public sealed class ImplicitNotNullAttribute : Attribute { }

    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor.
    /// </summary>
    /// <example><code>
    /// [StringFormatMethod("message")]
    /// public void ShowError(string message, params object[] args) { /* do something */ }
    /// 
    /// public void Foo() {
    ///   ShowError("Failed: {0}"); // Warning
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute {
        /// <param name="formatParameterName">Specifies which parameter of an annotated method should be treated as format-string</param>
        public StringFormatMethodAttribute([NotNull] string formatParameterName) {
            // The name is stored as given. Nothing here checks that it is non-null or that it
            // matches a real parameter.
            FormatParameterName = formatParameterName;
        }

        [NotNull] public string FormatParameterName { get; private set; }
    }

	/// <summary>
	/// This is only a marker and carries no data. Like every attribute in this file, it has no
	/// effect at run time and only matters to tools that read attributes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class InvokerParameterNameAttribute : Attribute { }

    /// <summary>
    /// Indicates that the function is used to notify the change of the property value.
    /// If applied to method, the attribute value should specify a name of the property that
    /// was changed.
    /// </summary>
    /// <example><code>
    /// public class FooBase : INotifyPropertyChanged {
    ///   [NotifyPropertyChangedInvocator]
    ///   protected virtual void NotifyChanged(string propertyName) {}
    /// 
    ///   private string _name;
    ///   public string Name {
    ///     get { return _name; }
    ///     set { _name = value; NotifyChanged("LastName"); /* Warning */ }
    ///   }
    /// }
    /// </code>
    /// Example of generated notifications:
    /// <code>
    /// public string Name {
    ///   get { return _name; }
    ///   set { 
    ///     _name = value; 
    ///     NotifyChanged("Name"); // converted from "NotifyChanged("LastName")"
    ///     PropertyChanged("FullName");
    ///   }
    /// }
    /// </code>
    /// </example>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute {
        /// <summary>
        /// Without a name the attribute points at no specific parameter. ParameterName then stays
        /// null, which its CanBeNull mark allows.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute() {
        }

        public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName) {
            ParameterName = parameterName;
        }

        /// <summary>
        /// The private setter means the value is fixed once the constructor has run.
        /// </summary>
        [CanBeNull] public string ParameterName { get; private set; }
    }

    /// <summary>
    /// Indicates that the marked parameter is localized text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Applying the attribute without arguments means Required is true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; private set; }
    }

    /// <summary>
    /// Prevents the operators of <c>==</c> and <c>!=</c> from being applied to a class. 
    /// Default behavior of such operators uses <see cref="object.ReferenceEquals(object, object)"/>.
    /// </summary>
    /// <example>
    /// [CannotApplyEqualityOperator]
    /// class NoEquality { }
    /// </example>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Struct)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }

    /// <summary>
    /// When applied to a target attribute, specifies a requirement for any type marked 
    /// with the target attribute to implement or inherit specific type or types. 
    /// </summary>
    /// <example>
    /// [BaseTypeRequired(typeof(IComponent)] // Specify requirement
    /// public class ComponentAttribute : Attribute { } 
    /// 
    /// [Component] // ComponentAttribute requires implementing IComponent interface
    /// public class MyComponent : IComponent { }
    /// </example>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	[BaseTypeRequired(typeof(Attribute))]
	public sealed class BaseTypeRequiredAttribute : Attribute {
		/// <summary>
		/// Only the type is stored, and nothing checks at run time that marked types derive from
		/// it. AllowMultiple lets one class list several required base types. The mark on this
		/// class itself limits its own use to attribute classes.
		/// </summary>
		public BaseTypeRequiredAttribute([NotNull] Type baseType) {
			BaseType = baseType;
		}

		/// <summary>
		/// BaseType is fixed after construction and is never null for a correctly annotated caller.
		/// </summary>
		[NotNull] public Type BaseType { get; private set; }
	}
}
