using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents the data serializer of primitive values.
	/// </summary>
	internal sealed class PrimitiveDataSerializer : DataSerializer
	{
		/// <summary>
		/// Initialize a PrimitiveDataSerializer instance by a specific target type.
		/// </summary>
		/// <param name="target">The target type of this data serializer to serialize.</param>
		public PrimitiveDataSerializer(Type target) : base(target)
		{
		}

		/// <summary>
		/// Deserialize specific XML element by the specific map with relative concern property.
		/// </summary>
		/// <param name="element">The source XML element to deserialize.</param>
		/// <param name="map">The deserialization rule to deserialize.</param>
		/// <param name="start">The implicit parameter to record the position for recursive usage.</param>
		/// <returns>The deserialized data.</returns>
		public override object Read(XElement element, PropertyMap map, int start)
		{
			// Each path step is tested as element, attribute and vector in turn; a step is exactly
			// one of these, decided by its first character, so only one branch acts per step.
			foreach (PathElement pe in map.GetPath().Skip(start))
			{
				if (pe.IsElement())
				{
					// Element() returns null when the child is absent; the null check below turns
					// that into the default value instead of a failure on the next step.
					element = element.Element(pe.Value);
				}

				if (pe.IsAttribute())
				{
					XAttribute attribute = element.Attribute(pe.Value);

					if (attribute == null)
					{
						// A missing attribute reads as null rather than throwing, so an absent
						// setting leaves the field null.
						return GetDefaultValue();
					}

					// An attribute always ends the path, so any steps after it are ignored.
					return this.ConvertTo(attribute.Value);
				}

				if (pe.IsVector())
				{
					// Primitive values cannot be read from a repeated element; vectors belong to
					// the list serializer.
					throw new InvalidOperationException();
				}

				if (element == null)
				{
					return GetDefaultValue();
				}
			}

			// Reached only when the path ends on an element, so its text content is converted.
			return this.ConvertTo(element.Value);
		}

		/// <summary>
		/// Serialize specific value by the specific map with relative concern property.
		/// </summary>
		/// <param name="element">The target XML element to serialize.</param>
		/// <param name="map">The deserialization rule to serialize.</param>
		/// <param name="start">The implicit parameter to record the position for recursive usage.</param>
		/// <param name="value">The instance to serialize.</param>
		public override void Write(XElement element, PropertyMap map, int start, object value)
		{
			foreach (PathElement pe in map.GetPath().Skip(start))
			{
				if (pe.IsElement())
				{
					// Missing elements are created on the way, so writing into an empty section
					// builds the whole path.
					if (element.Element(pe.Value) == null)
					{
						element.Add(new XElement(pe.Value));
					}

					element = element.Element(pe.Value);
				}

				if (pe.IsAttribute())
				{
					// The raw value is passed to SetAttributeValue; a null value removes the
					// attribute.
					element.SetAttributeValue(pe.Value, value);
					return;
				}

				if (pe.IsVector())
				{
					throw new InvalidOperationException();
				}
			}


			// Writing the text replaces any child content of the final element; null writes no text.
			element.Value = this.ConvertFrom(value) ?? String.Empty;
		}

		/// <summary>
		/// Get default value of this serializer.
		/// </summary>
		/// <returns>The default value of this serializer.</returns>
		private object GetDefaultValue()
		{
			if (target.IsClass)
			{
				return null;
			}

			return null;
		}

		/// <summary>
		/// Convert primitive value to specific target type.
		/// </summary>
		/// <param name="value">The primitive value to convert.</param>
		/// <returns>The primitive value which converted to specific target type.</returns>
		private object ConvertTo(string value)
		{
			// Guid is handled apart because Convert.ChangeType cannot turn a string into a Guid.
			if (target == typeof(Guid))
			{
				return new Guid(value);
			}

			// Invariant, as SetAttributeValue writes attributes and ConvertFrom writes text.
			return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Convert specific instance to string.
		/// </summary>
		/// <param name="value">The source instance to convert.</param>
		/// <returns>The string which the source instance converted to.</returns>
		private string ConvertFrom(object value)
		{
			// A null value converts to a null string here; a Guid is written as its text, as ConvertTo reads it.
			return value is Guid ? value.ToString() : (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture);
		}
	}
}
