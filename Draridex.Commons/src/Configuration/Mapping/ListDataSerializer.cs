using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents the list-based value serializer.
	/// </summary>
	internal sealed class ListDataSerializer : DataSerializer
	{
		/// <summary>
		/// Initialize a ListDataSerializer instance by specific target type.
		/// </summary>
		/// <param name="target">The target type to serialize.</param>
		public ListDataSerializer(Type target) : base(target)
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
			// An empty list is returned, never null, when the path leads nowhere.
			IList result = this.GetResultInstance();
			DataSerializer serializer = this.GetInnerSerializer();
			// Path steps are indexed from this start, so inner reads continue at start + i + 2 of
			// the whole path.
			PathElement[] path = map.GetPath().Skip(start).ToArray();

			for (int i = 0; i < path.Length; ++i)
			{
				if (path[i].IsElement())
				{
					element = element.Element(path[i].Value);
				}

				if (path[i].IsAttribute())
				{
					throw new InvalidOperationException();
				}

				if (element == null)
				{
					return result;
				}

				if (path[i].IsVector())
				{
					// The step after '*' names the repeated item element; a vector must never be
					// the last step, or path[i + 1] is out of range.
					foreach (XElement item in element.Elements(path[i + 1].Value))
					{
						// Skips the vector and item-name steps, so the item serializer continues
						// with the remaining path inside each item.
						result.Add(serializer.Read(item, map, start + i + 2));
					}

					return result;
				}
			}

			return result;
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
			DataSerializer serializer = this.GetInnerSerializer();
			PathElement[] path = map.GetPath().Skip(start).ToArray();

			for (int i = 0; i < path.Length; ++i)
			{
				if (path[i].IsElement())
				{
					if (element.Element(path[i].Value) == null)
					{
						element.Add(new XElement(path[i].Value));
					}

					element = element.Element(path[i].Value);
				}

				if (path[i].IsAttribute())
				{
					throw new InvalidOperationException();
				}

				if (path[i].IsVector())
				{
					// Items are appended after existing children, so saving twice into the same
					// element duplicates them.
					foreach (object item in value as IList)
					{
						// Each item gets its own element named by the step after '*'.
						XElement result = new XElement(path[i + 1].Value);
						serializer.Write(result, map, start + i + 2, item);
						element.Add(result);
					}

					return;
				}
			}
		}

		/// <summary>
		/// Get the internal serializer.
		/// </summary>
		/// <returns>The internal serializer.</returns>
		private DataSerializer GetInnerSerializer()
		{
			// The item type is the first generic argument, so the target must be a generic list
			// such as List<T>.
			Type innerType = target.GetGenericArguments().First();
			DataSerializerFactory factory = new DataSerializerFactory();
			return factory.CreateReaderFor(innerType);
		}

		/// <summary>
		/// Get the result instance which this serializer will build.
		/// </summary>
		/// <returns>The result instance.</returns>
		private IList GetResultInstance()
		{
			// Requires a public parameterless constructor and an IList type; otherwise the result
			// is null.
			return Activator.CreateInstance(target) as IList;
		}
	}
}
