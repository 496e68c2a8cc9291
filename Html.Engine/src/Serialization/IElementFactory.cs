/*
 * Declares a factory that reports which names it handles, creates elements from a context, picks
 * the current element and processes nested nodes.
 */
namespace Html.Engine.Serialization
{
	using System;

	using Domain;

	public interface IElementFactory
	{
		#region -- Operations --

		Boolean CanCreate(String name);

		Element Create(String name, IDeserializationContext context);

		Element GetCurrentElement(Element element, IDeserializationContext context);

		void Process(Element element, IDeserializationContext context);

		#endregion
	}
}
