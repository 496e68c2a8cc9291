using System;
using System.Collections;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Chooses the serializer for a type: primitive values, lists, or entities built from their
	/// mapped children.
	/// </summary>
	internal sealed class DataSerializerFactory
	{
		public DataSerializer CreateReaderFor(Type type)
		{
			if (type.IsPrimitive || type == typeof(string) || type == typeof(Guid)
				|| type == typeof(decimal) || type == typeof(DateTime))
			{
				return new PrimitiveDataSerializer(type);
			}

			if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
			{
				return new ListDataSerializer(type);
			}

			return new EntityDataDeserializer(type);
		}
	}
}
