using System;

namespace Draridex.Commons.Diagnostics.Email
{
	/// <summary>
	/// Represents the email-based feedback service.
	/// </summary>
	public sealed class EmailFeedbackService : IFeedbackService
	{
		/// <summary>
		/// The identity of the recipient of feedbacks.
		/// </summary>
		private String addressee;

		/// <summary>
		/// Initialize an EmailFeedbackService instance by an addressee.
		/// </summary>
		/// <param name="addressee">The specific addressee who will recive the feedbacks.</param>
		public EmailFeedbackService(String addressee)
		{
			// Report sends nothing, so feedback given to this service is dropped.
			this.addressee = addressee;
		}

		/// <summary>
		/// Report a feedback.
		/// </summary>
		/// <param name="feedback">The feedback instance.</param>
		public void Report(Feedback feedback)
		{
		}
	}
}
