/*
 * Declares deserializing an element of a requested type from either a string or a stream.
 */
namespace Html.Engine.Serialization
{
	using System;
	using System.IO;

	using Domain;
	using Domain.Styling;

	public interface IPageDeserializer
	{
		#region -- Operations --

		T Deserialize<T>(String data)
			where T : Element;

		T Deserialize<T>(Stream data)
			where T : Element;

		#endregion
	}
}
