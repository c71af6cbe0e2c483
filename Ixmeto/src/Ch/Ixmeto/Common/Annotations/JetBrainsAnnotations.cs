using System;

namespace Ch.Ixmeto.Common.Annotations
{
	/// <summary>
	/// This attribute is intended to mark publicly available API which
	/// should not be removed and so is treated as used
	/// </summary>
	[MeansImplicitUse]
	public sealed class PublicAPIAttribute : Attribute
	{
		public PublicAPIAttribute () {}
		/// <summary>
		/// The comment argument is not stored; it only documents the usage where the attribute is
		/// applied.
		/// </summary>
		public PublicAPIAttribute(string comment) {}
	}

	/// <summary>
	/// Indicates that marked element should be localized or not
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class LocalizationRequiredAttribute : Attribute
	{
		public LocalizationRequiredAttribute(bool required)
		{
			Required = required;
		}

		/// <summary>
		/// True if element should be localized, false otherwise
		/// </summary>
		[UsedImplicitly]
		public bool Required { get; set; }

		/// <summary>
		/// Two instances are equal when both are LocalizationRequiredAttribute with the same
		/// Required. A null or another type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			var attribute = obj as LocalizationRequiredAttribute;
			return attribute != null && attribute.Required == Required;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// Indicates that marked method builds string by format pattern and (optional) arguments.
	/// Parameter, which contains format string, should be given in constructor.
	/// The format string should be in <see cref="string.Format(IFormatProvider,string,object[])"/> - like form
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class StringFormatMethodAttribute : Attribute
	{
		/// <summary>
		/// Names the method's parameter that holds the format string, e.g. "format". The name is
		/// stored, not checked.
		/// </summary>
		public StringFormatMethodAttribute(string formatParameterName)
		{
			FormatParameterName = formatParameterName;
		}

		/// <summary>
		/// Specifies which parameter of an annotated method should be treated as format string
		/// </summary>
		[UsedImplicitly]
		public string FormatParameterName { get; private set; }
	}

	/// <summary>
	/// Indicates that the marked parameter takes the name of one of the caller's parameters
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class InvokerParameterNameAttribute : Attribute
	{
	}

	/// <summary>
	/// Indicates that the function is assertion method,
	/// i.e. it could be used instead of Debug.Assert() call
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class AssertionMethodAttribute : Attribute
	{
	}

	/// <summary>
	/// Indicates the condition parameter of assertion method.
	/// The method itself should be marked by [AssertionMethod] attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class AssertionConditionAttribute : Attribute
	{
		/// <summary>
		/// Records which outcome of the marked condition makes the assertion fail.
		/// </summary>
		public AssertionConditionAttribute(AssertionConditionType conditionType)
		{
			ConditionType = conditionType;
		}

		public AssertionConditionType ConditionType { get; private set; }
	}

	/// <summary>
	/// Indicates conditional assertion type
	/// </summary>
	[Serializable]
	public enum AssertionConditionType
	{
		/// <summary>
		/// Marked parameter should be evaluated to true, means that assertion fails if parameter is false
		/// </summary>
		IS_TRUE = 0,
		/// <summary>
		/// Marked parameter should be evaluated to false, means that assertion fails if parameter is true
		/// </summary>
		IS_FALSE = 1,
		/// <summary>
		/// Marked parameter should be evaluated to null value, means that assertion fails if parameter is not null
		/// </summary>
		IS_NULL = 2,
		/// <summary>
		/// Marked parameter should be evaluated to not null value, means that assertion fails if parameter is null
		/// </summary>
		IS_NOT_NULL = 3,
	}

	/// <summary>
	/// Indicates that the marked method unconditionally terminates control flow execution
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class TerminatesProgramAttribute : Attribute
	{
	}

	/// <summary>
	/// Indicates that the marked parameter is completely handled while the invoked method is on the stack
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
	public sealed class InstantHandleAttribute : Attribute
	{
	}

	/// <summary>
	/// Indicates that the method does not make any observable state changes
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class PureAttribute : Attribute
	{
	}

	// ASP.NET MVC attributes

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcMasterAttribute : Attribute
	{
	}

	/// <summary>
	/// The AspMvc attributes below carry no data; only their presence and target matter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcModelTypeAttribute : Attribute
	{
	}

	/// <summary>
	/// Unlike the plain markers, this one and AspMvcViewAttribute derive from
	/// PathReferenceAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
	{
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
	public sealed class AspMvcSupressViewErrorAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public sealed class AspMvcTemplateAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
	public sealed class AspMvcViewAttribute : PathReferenceAttribute
	{
	}

	/// <summary>
	/// Marked with itself, so any class carrying BaseTypeRequired must derive from Attribute.
	/// AllowMultiple lets several base types be required.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	[BaseTypeRequired(typeof(Attribute))]
	public sealed class BaseTypeRequiredAttribute : Attribute
	{
		public BaseTypeRequiredAttribute(Type baseType)
		{
			// Each instance holds exactly one type; several requirements come from repeating the
			// attribute.
			BaseTypes = new [] { baseType };
		}

		public Type[] BaseTypes { get; private set;}
	}

	/// <summary>
	/// Allows to explicitly specify the kind(s) of implicit use for marked declaration
	/// (by default it is assumed that any member, which is not private, is implicitly used)
	/// </summary>
	[Serializable, Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// Default is 1 | 2 | 4 = 7. An enum may refer to members declared after it, and the powers
		/// of two let the flags combine.
		/// </summary>
		Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
		/// <summary>
		/// Only entity marked with attribute considered used
		/// </summary>
		Access = 1,
		/// <summary>
		/// Implicitly takes place if entity has been assigned
		/// </summary>
		Assign = 2,
		/// <summary>
		/// Indicates implicit instantiation of a type with fixed constructor signature
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 4,
		/// <summary>
		/// Indicates implicit instantiation of a type without fixed constructor signature
		/// </summary>
		InstantiatedNoFixedConstructorSignature = 8,
	}

	/// <summary>
	/// Specify the target for <see cref="MeansImplicitUseAttribute"/> and <see cref="UsedImplicitlyAttribute"/>
	/// </summary>
	[Serializable, Flags]
	public enum ImplicitUseTargetFlags
	{
		/// <summary>
		/// Default equals Itself (1): only the marked item, not its members.
		/// </summary>
		Default = Itself,
		/// <summary>
		/// Marked item itself is treated as used
		/// </summary>
		Itself = 1,
		/// <summary>
		/// Members (2) is a separate bit, so it can be combined with Itself.
		/// </summary>
		Members = 2,
		/// <summary>
		/// WithMembers = 1 | 2 = 3.
		/// </summary>
		WithMembers = Itself | Members
	}

	/// <summary>
	/// Marker only; no data is stored.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
	public sealed class RazorSectionAttribute : Attribute {
	}
}
