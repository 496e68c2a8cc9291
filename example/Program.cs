/*
 * Reads one page through the browser and one configuration file, logs what each holds, and then
 * shows the log in a window until the window closes. Both readings run before the window is built,
 * so their entries are logged before the log control is attached. Browse turns any failure into a
 * Fatal entry, while Configure catches nothing.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draridex.Commons.Forms.Logging;
using Draridex.Commons.Logging;
using Draridex.GBDownloader.Engine.Configuring;
using Html.Engine.Browsing;

namespace Example
{
    /// <summary>
    /// Shows in a log window what the browser reads from a page and what a configuration file holds.
    /// Usage: Example.exe PAGE-URL-OR-FILE CONFIGURATION-FILE
    /// </summary>
    internal static class Program
    {
        private static readonly LogSource Browsing = new LogSource("WEB", "Browser");
        private static readonly LogSource Settings = new LogSource("CFG", "Configuration");

        [STAThread]
        private static int Main(string[] args)
        {
            // Exit code 2 means wrong usage; in that case nothing is logged and no window opens.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: Example.exe PAGE-URL-OR-FILE CONFIGURATION-FILE");
                return 2;
            }
            var logging = new LoggingManager();
            Browse(logging, File.Exists(args[0]) ? new Uri(Path.GetFullPath(args[0])).AbsoluteUri : args[0]);
            Configure(logging, args[1]);

            var logs = new LogsControl { Dock = DockStyle.Fill, EnableAutoScroll = true };
            logs.SetService(logging, new[] { Browsing, Settings }, new string[0]);
            logs.Enable(Browsing, Settings);
            var form = new Form { Text = "Draridex example", Width = 800, Height = 400 };
            form.Controls.Add(logs);
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Any exception from navigating or reading the page is logged as Fatal together with the
        /// location, so Main still goes on to the configuration and the window.
        /// </summary>
        private static void Browse(ILogger logger, string location)
        {
            try
            {
                var browser = new Browser();
                browser.NavigateTo(location);
                var page = browser.GetUnderlyingPage();
                logger.Log(Browsing, LogLevel.Info, "Title: " + page.Title);
                // Links with no target are skipped, because Target.Location would throw on them.
                foreach (var link in page.GetLinks().Where(x => x.Target != null))
                    logger.Log(Browsing, LogLevel.Info, "Link: " + link.Target.Location);
                // A form with no action is logged with an empty action.
                foreach (var form in page.GetForms())
                    logger.Log(Browsing, LogLevel.Info, string.Format("Form: {0} {1} {2}", form.Name, form.Method, form.Action == null ? "" : form.Action.Location));
            }
            catch (Exception e)
            {
                logger.Log(Browsing, LogLevel.Fatal, location + ": " + e.Message);
            }
        }

        private static void Configure(ILogger logger, string file)
        {
            var configuration = new Configuration();
            // Load runs only when the file exists, but Save always runs. A missing file is
            // therefore created from the defaults of a new Configuration, and an existing one is
            // written back after it is loaded.
            if (File.Exists(file))
                configuration.Load(file);
            configuration.Save(file);
            logger.Log(Settings, LogLevel.Info, "Autosave: " + configuration.General.IsAutosaveEnaled() + " " + configuration.General.GetAutosaveFolder());
            logger.Log(Settings, LogLevel.Info, "Default resolution: " + (configuration.Quality.HasDefaultResolution() ? configuration.Quality.GetDefaultResolution().ToString() : "none"));
            logger.Log(Settings, LogLevel.Info, "Peer-to-peer: " + configuration.Channels.PeerToPeer.GetConnectivity() + " " + configuration.Channels.PeerToPeer.GetIPAddress());
            logger.Log(Settings, LogLevel.Info, "Saved to " + Path.GetFullPath(file));
        }
    }
}
