using System;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents an element of the mapping path for specific issue.
	/// </summary>
	internal sealed class PathElement
	{
		/// <summary>
		/// The value of this element.
		/// </summary>
		private string value;

		/// <summary>
		/// Initialize a PathElement instance by specific value instance.
		/// </summary>
		/// <param name="value">The value of this element, which must start with an uppercase 
		/// letter for element, a lowercase letter for attribute, or '*' for element vector; 
		/// the rest part must be the element or attribute name without any spaces.</param>
		public PathElement(string value)
		{
			this.value = value;
		}

		/// <summary>
		/// Get the value of this path element.
		/// </summary>
		/// <example>"Root", "*Element", "attribute"</example>
		public string Value
		{
			get
			{
				return this.value;
			}
		}

		/// <summary>
		/// Determine whether this path element represents an attribute.
		/// </summary>
		/// <returns>If current section represents an attribute, true for yes, false for no.</returns>
		public bool IsAttribute()
		{
			// For a name like "name" this is true; an empty value throws on value[0].
			return Char.IsLower(this.value[0]);
		}

		/// <summary>
		/// Determine whether this path element represents an element.
		/// </summary>
		/// <returns>If current section represents an element, true for yes, false for no.</returns>
		public bool IsElement()
		{
			return Char.IsUpper(this.value[0]);
		}

		/// <summary>
		/// Determine whether this path element represents a vector.
		/// </summary>
		/// <returns>If current section represents a vector, true for yes, false for no.</returns>
		public bool IsVector()
		{
			// '*' is neither upper nor lower case, so a vector step never counts as element or
			// attribute.
			return this.value[0] == '*';
		}
	}
}
