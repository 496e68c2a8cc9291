namespace Draridex.Commons.Diagnostics
{
	/// <summary>
	/// Delivers a feedback to whoever handles it.
	/// </summary>
	public interface IFeedbackService
	{
		void Report(Feedback feedback);
	}
}
