using System;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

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
			this.addressee = addressee;
		}

		/// <summary>
		/// Report a feedback.
		/// </summary>
		/// <param name="feedback">The feedback instance.</param>
		/// <remarks>The SMTP host, port and sender come from the application's
		/// &lt;system.net&gt;&lt;mailSettings&gt; configuration.</remarks>
		public void Report(Feedback feedback)
		{
			// The section is read from the application's configuration file itself: under Mono, once
			// a web service call has run, ConfigurationManager.GetSection no longer reads that file.
			ExeConfigurationFileMap file = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
			SmtpSection smtp = (SmtpSection)ConfigurationManager.OpenMappedExeConfiguration(file, ConfigurationUserLevel.None).GetSection("system.net/mailSettings/smtp");

			using (SmtpClient client = new SmtpClient(smtp.Network.Host, smtp.Network.Port))
			using (MailMessage message = new MailMessage())
			{
				message.From = new MailAddress(smtp.From);
				message.To.Add(this.addressee);
				message.Subject = feedback.Category.Name;
				message.Body = feedback.Content;
				client.Send(message);
			}
		}
	}
}
