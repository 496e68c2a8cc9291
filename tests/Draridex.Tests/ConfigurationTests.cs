/*
 * Round-trips Configuration through XML files in the temp folder and checks the section mapper
 * against in-memory XElements. The first test sets values in every section, saves, loads into a
 * fresh object and compares. The second edits a saved file to leave mostly the quality section,
 * then checks what the file supplies and what the target object had beforehand. The mapper tests
 * load MappedSection from hand-written XML, save it and load it again, including one run under a
 * culture whose decimal separator is a comma.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Draridex.GBDownloader.Engine.Configuring;
using Draridex.Tests.Mapping;
using Xunit;

namespace Draridex.Tests
{
    public class ConfigurationTests
    {
        private static string TempFile()
        {
            // A GUID-based name gives each test its own file in the temp folder.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }

        [Fact]
        public void ConfigurationSavedToAFileLoadsBackTheSameValues()
        {
            // A fresh GUID means a matching value after loading can only have come from the saved
            // file.
            var storage = Guid.NewGuid();
            var saved = new Configuration();
            saved.General.EnableAutosave(true);
            saved.General.SetAutosaveFolder("/srv/books");
            saved.General.SetAutosaveDelay(TimeSpan.FromSeconds(90));
            saved.General.SetTemporaryStorageProvider(storage);
            saved.General.SetTemporaryStorageParameter("/tmp/parts");
            saved.Quality.SetDefaultResolution(1200);
            saved.Channels.Disable(DirectChannelSection.Id);
            saved.Channels.SetWeight(ProxyChannelSection.Id, 9);
            saved.Channels.Proxies.SetCrawlerExecutionDelay(TimeSpan.FromMinutes(7));
            saved.Channels.Proxies.SetChannelUsage(ProxyChannelSection.ChannelUsage.IfAnotherUnavailable);
            saved.Channels.PeerToPeer.SetConnectivity(PeerToPeerSection.Connectivity.Active);
            saved.Channels.PeerToPeer.SetIPAddress("127.0.0.2");
            var file = TempFile();

            saved.Save(file);
            var loaded = new Configuration();
            loaded.Load(file);

            Assert.True(loaded.General.IsAutosaveEnaled());
            Assert.Equal("/srv/books", loaded.General.GetAutosaveFolder());
            Assert.Equal(TimeSpan.FromSeconds(90), loaded.General.GetAutosaveDelay());
            Assert.Equal(storage, loaded.General.GetTemporaryStorageProvider());
            Assert.Equal("/tmp/parts", loaded.General.GetTemporaryStorageParameter());
            Assert.Equal(1200, loaded.Quality.GetDefaultResolution());
            Assert.False(loaded.Channels.IsEnabled(DirectChannelSection.Id));
            // The direct channel's weight was never set, and the test expects 5 after the round
            // trip.
            Assert.Equal(5, loaded.Channels.GetWeight(DirectChannelSection.Id));
            Assert.Equal(9, loaded.Channels.GetWeight(ProxyChannelSection.Id));
            Assert.Equal(TimeSpan.FromMinutes(7), loaded.Channels.Proxies.GetCrawlerExecutionDelay());
            Assert.Equal(ProxyChannelSection.ChannelUsage.IfAnotherUnavailable, loaded.Channels.Proxies.GetChannelUsage());
            Assert.Equal(PeerToPeerSection.Connectivity.Active, loaded.Channels.PeerToPeer.GetConnectivity());
            Assert.Equal("127.0.0.2", loaded.Channels.PeerToPeer.GetIPAddress());
        }

        [Fact]
        public void SectionsMissingFromTheFileKeepTheirValues()
        {
            var partial = new Configuration();
            partial.Quality.SetDefaultResolution(600);
            var file = TempFile();
            partial.Save(file);
            var document = XDocument.Load(file);
            foreach (var section in document.Root.Elements())
            {
                // Removes the section when its code attribute differs from the quality section's
                // code; a missing attribute casts to null and also differs.
                if ((string)section.Attribute("code") != QualitySection.SectionCode) section.Remove();
            }
            document.Save(file);

            var loaded = new Configuration();
            // This value is set before Load, so the test can check that it is kept when the file
            // holds no section for it.
            loaded.General.SetAutosaveFolder("kept");
            loaded.Load(file);

            Assert.Equal(600, loaded.Quality.GetDefaultResolution());
            Assert.Equal("kept", loaded.General.GetAutosaveFolder());
            // The channel settings are expected at their values in a new Configuration: the direct
            // channel enabled and peer-to-peer connectivity Passive.
            Assert.True(loaded.Channels.IsEnabled(DirectChannelSection.Id));
            Assert.Equal(PeerToPeerSection.Connectivity.Passive, loaded.Channels.PeerToPeer.GetConnectivity());
        }

        [Fact]
        public void SectionMapperLoadsAndSavesFieldsThroughItsEmbeddedMapping()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // cs-CZ uses a comma as its decimal separator, so ratio='1.5' only parses to 1.5 if
            // the mapper does not depend on the current culture; the finally restores the thread's
            // culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
            try
            {
                MapSection();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        private static void MapSection()
        {
            // The XML covers attributes, child elements, a Guid, a flat list, a list of lists and
            // a nested object, so each kind of mapping is loaded at least once.
            var data = XElement.Parse(
                "<Section><Server port='8080' ratio='1.5'><Host>books.example</Host>" +
                "<Id>6f9619ff-8b86-d011-b42d-00cf4fc964ff</Id></Server>" +
                "<Mirrors><Mirror>a</Mirror><Mirror>b</Mirror></Mirrors>" +
                "<Groups><Group><Item>x</Item><Item>y</Item></Group><Group><Item>z</Item></Group></Groups>" +
                "<Account user='reader'><Level>3</Level></Account></Section>");
            var section = new MappedSection();
            var groups = new List<List<string>> { new List<string> { "x", "y" }, new List<string> { "z" } };

            section.Load(data);

            Assert.Equal(8080, section.Port);
            Assert.Equal("books.example", section.Host);
            Assert.Equal(new Guid("6f9619ff-8b86-d011-b42d-00cf4fc964ff"), section.Id);
            Assert.Equal(new List<string> { "a", "b" }, section.Mirrors);
            Assert.Equal(groups, section.Groups);
            Assert.Equal(1.5, section.Ratio);
            Assert.Equal("reader", section.Account.User);
            Assert.Equal(3, section.Account.Level);

            // Saving into an empty element and loading that into a new instance checks that Save
            // writes what Load reads; port is expected as the attribute text "8080".
            var saved = new XElement("Section");
            section.Save(saved);
            var again = new MappedSection();
            again.Load(saved);
            Assert.Equal("8080", saved.Element("Server").Attribute("port").Value);
            Assert.Equal(new List<string> { "a", "b" }, again.Mirrors);
            Assert.Equal(section.Id, again.Id);
            Assert.Equal(groups, again.Groups);
            Assert.Equal(1.5, again.Ratio);
            Assert.Equal("reader", again.Account.User);
            Assert.Equal(3, again.Account.Level);
        }

        [Fact]
        public void SectionMapperLeavesMissingValuesEmpty()
        {
            var section = new MappedSection();

            section.Load(new XElement("Section"));

            // Absent values stay unset: Host and Account are null, while Mirrors is an empty list
            // rather than null.
            Assert.Null(section.Host);
            Assert.Empty(section.Mirrors);
            Assert.Null(section.Account);

            var saved = new XElement("Section");
            section.Save(saved);
            var again = new MappedSection();
            again.Load(saved);
            // After the round trip Host may come back null or empty; the test accepts either.
            Assert.True(string.IsNullOrEmpty(again.Host));
            Assert.Null(again.Account);
        }
    }
}
