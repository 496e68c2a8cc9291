using System;
using System.Xml.Linq;

namespace Draridex.Commons.Configuration.Mapping
{
	/// <summary>
	/// Represents a serializer of one kind of value between a field and its XML data.
	/// </summary>
	internal abstract class DataSerializer
	{
		/// <summary>
		/// The type of the values this serializer reads and writes.
		/// </summary>
		protected Type target;

		protected DataSerializer(Type target)
		{
			this.target = target;
		}

		public abstract object Read(XElement element, PropertyMap map, int start);

		public abstract void Write(XElement element, PropertyMap map, int start, object value);
	}
}
