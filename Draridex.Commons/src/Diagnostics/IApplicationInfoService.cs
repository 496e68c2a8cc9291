/*
 * Reports facts about the running application as strings, plus whether another instance is
 * running.
 */
using System;

namespace Draridex.Commons.Diagnostics
{
	/// <summary>
	/// Describes the running application.
	/// </summary>
	public interface IApplicationInfoService
	{
		String GetName();
		String GetCopyrights();
		String GetVersion();
		String GetBuildNumber();
		String GetHomepageLink();
		Boolean IsAnotherInstanceRun();
	}
}
