/*
 * Describes a requestable resource by location, method and encoding, with a stream opened for its
 * request.
 */
namespace Html.Engine.Domain.Core
{
	using System;
	using System.IO;

	public interface IResourceable
	{
		#region -- Properties --

		String Location { get; }

		String Method { get; }

		String Encoding { get; }

		#endregion

		#region -- Operations --

		Stream OpenRequestStream();

		#endregion
	}
}
