using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Draridex.Commons.Diagnostics.Impl
{
	/// <summary>
	/// Represents the application info extracted by the assembly itself.
	/// </summary>
	public sealed class AssemblyApplicationInfoService : IApplicationInfoService
	{
		private Assembly assembly;
		private Mutex instance;

		/// <summary>
		/// Initialize an AssemblyApplicationInfoService instnace.
		/// </summary>
		/// <param name="assembly">The target assembly.</param>
		public AssemblyApplicationInfoService(Assembly assembly)
		{
			this.assembly = assembly;
		}

		/// <summary>
		/// Retrieve the name of this application instance.
		/// </summary>
		/// <returns>The name of this application instance.</returns>
		public String GetName()
		{
			return this.GetAttributeValue<AssemblyProductAttribute, String>(this.assembly, x => x.Product);
		}

		/// <summary>
		/// Retrieve the copyrights of the current application.
		/// </summary>
		/// <returns>The copyrights of it.</returns>
		public String GetCopyrights()
		{
			return this.GetAttributeValue<AssemblyCopyrightAttribute, String>(this.assembly, x => x.Copyright);
		}

		/// <summary>
		/// Retrieve the version of this application instance.
		/// </summary>
		/// <returns>The version of it.</returns>
		public String GetVersion()
		{
			Version version = this.assembly.GetName().Version;

			return String.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
		}

		/// <summary>
		/// Retrieve the build number of this application instance.
		/// </summary>
		/// <returns>The build number of it.</returns>
		public String GetBuildNumber()
		{
			Version version = this.assembly.GetName().Version;

			return version.Revision.ToString();
		}

		/// <summary>
		/// Retrieve the link of product homepage.
		/// </summary>
		/// <returns>The URL pointing to the product homepage.</returns>
		public String GetHomepageLink()
		{
			return this.GetAttributeValue<ProductHomepageAttribute, String>(this.assembly, x => x.GetHomepageLink());
		}

		/// <summary>
		/// Determine whether current application instnace is already run.
		/// </summary>
		/// <returns>True if another instance of current application is already run, otherwise 
		/// false.</returns>
		/// <remarks>The GUID identifier must be specified by the GuidAttribute.</remarks>
		public Boolean IsAnotherInstanceRun()
		{
			// Without a GuidAttribute there is no shared name, so the check always reports no
			// other copy.
			Object[] attributes = this.assembly.GetCustomAttributes(typeof(GuidAttribute), false);

			if (attributes.Length == 0)
			{
				return false;
			}

			String guid = (attributes[0] as GuidAttribute).Value;

			try
			{
				// An open mutex with this name means another process created and still holds it.
				using (Mutex.OpenExisting(guid))
				{
					return true;
				}
			}
			catch (WaitHandleCannotBeOpenedException)
			{
				// IMPORTANT: must hold a reference to it.
				this.instance = new Mutex(true, guid);
				// The mutex is kept in a field so it stays alive while this service does; if it
				// were collected, the name would vanish and later copies would not detect this
				// one.
				return false;
			}
		}

		/// <summary>
		/// Get specific attribute from specific provier with a selector.
		/// </summary>
		/// <typeparam name="TAttribute">The type of specific attribute to retrieve.</typeparam>
		/// <typeparam name="TValue">The value type of specific attribute.</typeparam>
		/// <param name="provider">The target attribute provider.</param>
		/// <param name="selector">A selector to choose specific value of attribute.</param>
		/// <returns>The value of the first attribute which can be selected, default value of
		/// TValue type.</returns>
		private TValue GetAttributeValue<TAttribute, TValue>(ICustomAttributeProvider provider, Func<TAttribute, TValue> selector) where TAttribute : Attribute
		{
			// Only the first matching attribute counts; none found gives default(TValue), null for
			// strings.
			var results = provider.GetCustomAttributes(typeof(TAttribute), false).Cast<TAttribute>().Select(attribute => selector(attribute));

			return results.FirstOrDefault();
		}
	}
}
