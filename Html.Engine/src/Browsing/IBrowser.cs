/*
 * Declares browser operations: reading the current page, navigating, fetching resource data by
 * location or resourceable object, and submitting forms.
 */
namespace Html.Engine.Browsing
{
	using System;

	using Domain;
	using Domain.Core;

	public interface IBrowser
	{
		#region -- Operations --

		Page GetUnderlyingPage();

		void NavigateTo(String location);

		Resource GetResourceData(String resource);

		Resource GetResourceData(IResourceable resource);

		Page Submit(ISubmittable resource);

		T SubmitAs<T>(ISubmittable resource)
			where T : Element;

		#endregion
	}
}
