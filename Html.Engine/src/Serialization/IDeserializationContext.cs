/*
 * Exposes the node being deserialized: its name, path, text literals, attributes (raw or typed
 * with a default) and the page builder.
 */
namespace Html.Engine.Serialization
{
	using System;

	public interface IDeserializationContext
	{
		#region -- Operations --

		String[] GetLiterals();

		String[] GetPath();

		IPageBuilder GetBuilder();

		String GetElementName();

		String GetAttribute(String name);

		T GetAttributeAs<T>(String name, T @default);

		#endregion
	}
}
