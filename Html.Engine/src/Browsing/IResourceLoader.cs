/*
 * Declares GET and POST resource loading; POST also takes an encoding and body stream, and both
 * take cookies.
 */
namespace Html.Engine.Browsing
{
	using System;
	using System.IO;
	using System.Net;

	public interface IResourceLoader
	{
		#region -- Operations --

		Resource Get( String resource, CookieContainer cookie );

		Resource Post( String resource, String encoding, Stream data, CookieContainer cookie );

		#endregion
	}
}
