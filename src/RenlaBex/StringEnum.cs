using System;
using System.Reflection;

namespace RenlaBex
{
	/// <summary>
	/// Reads the StringValue attached to enum members, and finds the member that carries a given one.
	/// </summary>
	public static class StringEnum
	{
		/// <summary>
		/// The StringValue of the member, or null when it has none.
		/// </summary>
		public static string GetStringValue(Enum value)
		{
			FieldInfo field = value.GetType().GetField(value.ToString());
			if (field == null) {
				return null;
			}
			StringValueAttribute[] attrs = (StringValueAttribute[])field.GetCustomAttributes(typeof(StringValueAttribute), false);
			return attrs.Length > 0 ? attrs[0].Value : null;
		}

		public static object Parse(Type type, string stringValue)
		{
			return Parse(type, stringValue, false);
		}

		/// <summary>
		/// The member of the enum type whose StringValue is the given text, or null when none is.
		/// </summary>
		public static object Parse(Type type, string stringValue, bool ignoreCase)
		{
			StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static)) {
				StringValueAttribute[] attrs = (StringValueAttribute[])field.GetCustomAttributes(typeof(StringValueAttribute), false);
				if (attrs.Length > 0 && string.Equals(attrs[0].Value, stringValue, comparison)) {
					return Enum.Parse(type, field.Name);
				}
			}
			return null;
		}
	}
}
