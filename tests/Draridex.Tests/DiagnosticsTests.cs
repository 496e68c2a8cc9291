/*
 * Checks the diagnostics services against this assembly and against local servers. The
 * application-information service reads the assembly attributes declared above. E-mail feedback is
 * checked through an SMTP server's printed output, Mantis feedback through the issues file its
 * server writes, and the options tree through the order of its sections.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Draridex.Commons.Diagnostics;
using Draridex.Commons.Diagnostics.Email;
using Draridex.Commons.Diagnostics.Impl;
using Draridex.Commons.Diagnostics.Mantis;
using Draridex.Commons.Forms.Options;
using Xunit;

[assembly: AssemblyProduct("Draridex Tests")]
[assembly: AssemblyCopyright("(c) Draridex")]
[assembly: AssemblyVersion("1.2.3.4")]
[assembly: ProductHomepage("http://downloader.example/")]
[assembly: Guid("6c1f4f1e-8d51-4a53-9f7e-0d3c7b6f2a11")]

namespace Draridex.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void ApplicationInfoComesFromTheAssemblyAndDetectsASecondInstance()
        {
            IApplicationInfoService first = new AssemblyApplicationInfoService(typeof(DiagnosticsTests).Assembly);

            Assert.Equal("Draridex Tests", first.GetName());
            Assert.Equal("(c) Draridex", first.GetCopyrights());
            Assert.Equal("1.2.3", first.GetVersion());
            Assert.Equal("4", first.GetBuildNumber());
            Assert.Equal("http://downloader.example/", first.GetHomepageLink());
            Assert.False(first.IsAnotherInstanceRun());
            // A second service on the same assembly sees the first one, while a service on the
            // Windows Forms assembly below does not, so the check is tied to the assembly it is
            // given.
            Assert.True(new AssemblyApplicationInfoService(typeof(DiagnosticsTests).Assembly).IsAnotherInstanceRun());
            Assert.False(new AssemblyApplicationInfoService(typeof(Form).Assembly).IsAnotherInstanceRun());
            // Keeps first reachable until this point so it cannot be collected before the second
            // service runs its check.
            GC.KeepAlive(first);
        }

        [Fact]
        public void EmailFeedbackArrivesAtTheSmtpServer()
        {
            // -u runs Python unbuffered, so whatever the server prints reaches smtp.Output without
            // waiting for a flush.
            using (var smtp = new Server("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:2525", 2525))
            {
                IFeedbackService service = new EmailFeedbackService("support@localhost");

                service.Report(new Feedback(new FeedbackCategory("Crash")) { Content = "It broke at page 7" });

                // Polls up to 50 times at 100 ms, five seconds in all, because Report can return
                // before the server has printed the message.
                for (int i = 0; i < 50 && !smtp.Output.Contains("page 7"); i++) Thread.Sleep(100);
                Assert.Contains("To: support@localhost", smtp.Output);
                Assert.Contains("Subject: Crash", smtp.Output);
                Assert.Contains("It broke at page 7", smtp.Output);
            }
        }

        [Fact]
        public void MantisFeedbackBecomesAnIssueOfTheNamedProject()
        {
            var port = Server.FreePort();
            var issues = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jsonl");
            var url = "http://127.0.0.1:" + port + "/api/soap/mantisconnect.php";
            // A free port and a fresh temporary file per run mean the file holds only the issues
            // this test reports, one JSON line each.
            using (new Server("/usr/bin/python3", Server.Repository("stubs/mantis/mantis_server.py") + " --port " + port + " --issues " + issues, port))
            {
                var feedback = new Feedback(new FeedbackCategory("General")) { Content = "Pages are missing" };

                new MantisFeedbackService(url, "reporter", "secret", "Downloader").Report(feedback);

                var issue = File.ReadAllLines(issues).Single();
                Assert.Contains("\"description\": \"Pages are missing\"", issue);
                Assert.Contains("\"category\": \"General\"", issue);
                // The project named "Downloader" appears in the issue as id "1".
                Assert.Contains("\"project\": {\"id\": \"1\"}", issue);
                Assert.Contains("\"reporter\": \"reporter\"", issue);
                // An unknown project name must fail with InvalidOperationException, and a wrong
                // password with any exception.
                Assert.ThrowsAny<InvalidOperationException>(() => new MantisFeedbackService(url, "reporter", "secret", "Internal").Report(feedback));
                Assert.ThrowsAny<Exception>(() => new MantisFeedbackService(url, "reporter", "wrong", "Downloader").Report(feedback));
                // Still one line, so neither failed report added an issue.
                Assert.Single(File.ReadAllLines(issues));
            }
        }

        [Fact]
        public void OptionsTreeKeepsSectionsInOrder()
        {
            var description = new ConfigurationDescription();
            // AddChild returns the section it is given, which lets the next line nest a child
            // under it.
            var general = description.AddChild(new SectionDescription("GENERAL", "General", new Panel()));
            general.AddChild(new SectionDescription("AUTOSAVE", "Autosave", null));
            description.AddChild(new SectionDescription("QUALITY", "Quality", null));

            Assert.Equal(new[] { "GENERAL", "QUALITY" }, description.GetChildren().Select(x => x.Code));
            Assert.Equal("Autosave", description.GetChildren()[0].GetChildren().Single().Name);
        }
    }
}
