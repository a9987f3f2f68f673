/*
 * Maps enum values to their names, their DescriptionAttribute texts or their EnumMemberAttribute
 * values, and maps such texts back to values. The forward methods fall back to the member name
 * when the attribute is missing. The reverse methods match either the field name or the attribute
 * text, and return the caller's fallback when nothing matches or the text has no content.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace System
{
	public static class EnumExtensions
	{
		public static string GetName(this Enum enumValue)
		{
			return Enum.GetName(enumValue.GetType(), enumValue);
		}

		public static string GetDescription(this Enum enumValue)
		{
			var name = enumValue.GetName();
			// A value with no defined member name, such as a combination of flags, gets a null
			// name, which makes GetField throw.
			var attribute = enumValue.GetType().GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
			if (attribute != null)
			{
				name = attribute.Description;
			}
			return name;
		}

		public static IEnumerable<string> GetAllDescriptions(this Enum @enum)
		{
			var type = @enum.GetType();
			foreach (var value in Enum.GetValues(type))
			{
				yield return ((Enum)value).GetDescription();
			}
		}

		/// <summary>
		/// Throws InvalidOperationException when T is not an enum, but only after a text with
		/// content has passed the first check.
		/// </summary>
		public static T GetValueFromDescription<T>(this string description, T fallback) where T : struct, IConvertible
		{
			if (!description.HasContent()) return fallback;
			var type = typeof(T);
			if (!type.IsEnum)
			{
				throw new InvalidOperationException();
			}
			// The first field, in GetFields order, whose name or description equals the text
			// exactly and case-sensitively is returned.
			foreach (var field in type.GetFields())
			{
				if (field.Name == description) return (T)field.GetValue(null);
				if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute && attribute.Description == description)
				{
					return (T)field.GetValue(null);
				}
			}
			return fallback;
		}

		public static string GetMemberAttrValue(this Enum enumValue)
		{
			var name = enumValue.GetName();
			var attribute = enumValue.GetType().GetField(name).GetCustomAttributes(typeof(EnumMemberAttribute), false).FirstOrDefault() as EnumMemberAttribute;
			if (attribute != null)
			{
				name = attribute.Value;
			}
			return name;
		}

		public static IEnumerable<string> GetAllMemberAttrValues(this Enum @enum)
		{
			var type = @enum.GetType();
			foreach (var value in Enum.GetValues(type))
			{
				yield return ((Enum)value).GetMemberAttrValue();
			}
		}

		/// <summary>
		/// Unlike GetValueFromDescription, this is not an extension method, so it is called with
		/// the text as an ordinary argument.
		/// </summary>
		public static T GetValueFromMemberAttrValue<T>(string memberAttrValue, T fallback) where T : struct, IConvertible
		{
			if (!memberAttrValue.HasContent()) return fallback;
			var type = typeof(T);
			if (!type.IsEnum)
			{
				throw new InvalidOperationException();
			}
			foreach (var field in type.GetFields())
			{
				if (field.Name == memberAttrValue) return (T)field.GetValue(null);
				if (Attribute.GetCustomAttribute(field, typeof(EnumMemberAttribute)) is EnumMemberAttribute attribute
					&& attribute.Value == memberAttrValue)
				{
					return (T)field.GetValue(null);
				}
			}
			return fallback;
		}

    }
}
