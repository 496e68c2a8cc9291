using System;

namespace Draridex.Commons.Diagnostics
{
	/// <summary>
	/// Represents a category of the feedbacks.
	/// </summary>
	public class FeedbackCategory
	{
		private String name;

		/// <summary>
		/// Initialize a FeedbackCategory instance.
		/// </summary>
		/// <param name="name">The name of the category.</param>
		public FeedbackCategory(String name)
		{
			// The name is sent as the issue category by the issue tracker service.
			this.name = name;
		}

		/// <summary>
		/// Get the name of this category.
		/// </summary>
		public String Name
		{
			get
			{
				return this.name;
			}
		}
	}
}
