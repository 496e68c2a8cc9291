using System;
using System.Linq;
using Draridex.Commons.MantisReference;

namespace Draridex.Commons.Diagnostics.Mantis
{
	/// <summary>
	/// Represents the feedback which integrated with Mantis service.
	/// </summary>
	public sealed class MantisFeedbackService : IFeedbackService
	{
		private String server;
		private String username;
		private String password;
		private String project;

		/// <summary>
		/// Initialize an MantisFeedbackService instance with the necessary
		/// informations.
		/// </summary>
		/// <param name="server">The URL of the service.</param>
		/// <param name="username">The server username.</param>
		/// <param name="password">The server password.</param>
		/// <param name="project">The specific project to feedback.</param>
		public MantisFeedbackService(String server, String username, String password, String project)
		{
			this.server = server;
			this.username = username;
			this.password = password;
			this.project = project;
		}

		/// <summary>
		/// Report a feedback to the target Mantis service system.
		/// </summary>
		/// <param name="feedback">The feedback to submit.</param>
		public void Report(Feedback feedback)
		{
			// Each report opens a fresh client and asks for all lists again.
			using (MantisConnect client = new MantisConnect(server))
			{
				// The project is found by exact name among those the user can reach; none found
				// throws.
				ProjectData pd = client.mc_projects_get_user_accessible(username, password)
						.First(x => x.name == project);

				// Each enumeration takes its first entry, so the server's first listed value is
				// used for every field.
				ObjectRef eta = client.mc_enum_etas(username, password).First();
				ObjectRef priority = client.mc_enum_priorities(username, password).First();
				ObjectRef projection = client.mc_enum_projections(username, password).First();
				ObjectRef reproducibility = client.mc_enum_reproducibilities(username, password).First();
				ObjectRef resolution = client.mc_enum_resolutions(username, password).First();
				ObjectRef severity = client.mc_enum_severities(username, password).First();
				ObjectRef status = client.mc_enum_status(username, password).First();

				IssueData issue = new IssueData()
				{
					project = new ObjectRef() { id = pd.id },
					eta = eta,
					priority = priority,
					projection = projection,
					reproducibility = reproducibility,
					resolution = resolution,
					severity = severity,
					status = status,
					category = feedback.Category.Name,
					summary = "dummy",
					description = feedback.Content,
					view_state = pd.view_state
				};

				client.mc_issue_add(username, password, issue);
			}
		}
	}
}
