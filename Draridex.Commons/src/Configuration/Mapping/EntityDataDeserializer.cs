using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents the entity-based serializer.
	/// </summary>
	internal sealed class EntityDataDeserializer : DataSerializer
	{
		/// <summary>
		/// Initialize an EntityDataDeserializer instance by specific target type.
		/// </summary>
		/// <param name="target">The specific target type to serialize.</param>
		public EntityDataDeserializer(Type target) : base(target)
		{
		}

		/// <summary>
		/// Deserialize specific XML element to specific data by specific map with a
		/// predefined start position.
		/// </summary>
		/// <param name="element">The target element to read.</param>
		/// <param name="map">The property map which contains deserialization rules.</param>
		/// <param name="start">The start position of property map to deserialize.</param>
		/// <returns>The relative deserialized data.</returns>
		public override object Read(XElement element, PropertyMap map, int start)
		{
			// Entities may only sit under element steps; attributes and vectors are rejected.
			foreach (PathElement pe in map.GetPath().Skip(start))
			{
				if (pe.IsElement())
				{
					element = element.Element(pe.Value);
				}

				if (pe.IsAttribute())
				{
					throw new InvalidOperationException();
				}

				if (pe.IsVector())
				{
					throw new InvalidOperationException();
				}


				if (element == null)
				{
					// A missing element yields a null entity rather than an object with default
					// fields.
					return null;
				}
			}

			// The constructor is chosen by parameter count alone, so the entity must have exactly
			// one constructor with as many parameters as mapped children.
			ConstructorInfo constructor = this.GetConstructor(map.GetChildren());

			DataSerializerFactory factory = new DataSerializerFactory();

			// Parameters are matched to children by name, so each constructor parameter must share
			// its name with a mapped child; unmatched ones are dropped and shift the argument
			// order.
			var arguments = constructor.GetParameters()
					.Join(
							map.GetChildren(),
							parameter => parameter.Name,
							child => child.Name,
							(parameter, child) => new
								{
									parameter = parameter,
									child = child
								})
					.Select(
							e => new
								{
									e = e,
									serializer = factory.CreateReaderFor(e.parameter.ParameterType)
								})
					.Select(e => e.serializer.Read(element, e.e.child, 0));

			return constructor.Invoke(arguments.ToArray());
		}

		/// <summary>
		/// Serialize specific data to specific XML element by specific map with a
		/// predefined start position.
		/// </summary>
		/// <param name="element">The target element to write.</param>
		/// <param name="map">The property map which contains deserialization rules.</param>
		/// <param name="start">The start position of property map to deserialize.</param>
		/// <param name="value">The instance to serialize.</param>
		public override void Write(XElement element, PropertyMap map, int start, object value)
		{
			// A null entity writes nothing, so its element stays missing and reads back as null.
			if (value == null)
			{
				return;
			}

			foreach (PathElement pe in map.GetPath().Skip(start))
			{
				if (pe.IsElement())
				{
					if (element.Element(pe.Value) == null)
					{
						element.Add(new XElement(pe.Value));
					}

					element = element.Element(pe.Value);
				}

				if (pe.IsAttribute())
				{
					// An attribute step writes the whole entity as one value and skips its
					// children.
					element.SetAttributeValue(pe.Value, value);
					return;
				}

				if (pe.IsVector())
				{
					throw new InvalidOperationException();
				}
			}

			DataSerializerFactory factory = new DataSerializerFactory();

			foreach (var child in map.GetChildren())
			{
				// Writing goes through fields, not the constructor, so each child name must also
				// be a field name.
				FieldInfo field = target.GetField(child.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				DataSerializer serializer = factory.CreateReaderFor(field.FieldType);
				object data = field.GetValue(value);
				serializer.Write(element, child, 0, data);
			}
		}

		/// <summary>
		/// Select suitable constructor in current type.
		/// </summary>
		/// <param name="properties">The properties to select constructor.</param>
		/// <returns>The selected constructor.</returns>
		private ConstructorInfo GetConstructor(PropertyMap[] properties)
		{
			var constructors = target.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(constructor => constructor.GetParameters().Count() == properties.Count());

			// Throws when no constructor has the matching parameter count.
			return constructors.First();
		}
	}
}
