/*
 * Checks the channel helpers on their own: how the specification builder sets locations, group and
 * channel reuse, how LeaseManager counts registrations inside a time window, how PostponeManager
 * keeps a key until its deadline, and how CookieContainerFixer makes a dot-prefixed cookie domain
 * match its bare host. The lease and postpone tests use real Thread.Sleep delays, so their results
 * depend on wall-clock time passing between calls.
 */
using System;
using System.Net;
using System.Threading;
using Draridex.GBDownloader.Engine.Channels.Core;
using Draridex.GBDownloader.Engine.Channels.Helpers;
using Draridex.GBDownloader.Engine.Channels.Impl;
using Xunit;

namespace Draridex.Tests
{
    public class ChannelsTests
    {
        [Fact]
        public void SpecificationBuiltWithLocationsMatchesOnlyThem()
        {
            // Each builder call returns the builder, so locations, group and reuse can be chained
            // before Build.
            var specification = new ChannelSpecificationBuilder()
                .AddLocation("CZ").AddLocation("SK").SetGroup("books").EnableChannelReusing().Build();

            Assert.True(specification.IsLocationMet("SK"));
            Assert.False(specification.IsLocationMet("US"));
            // Adding any location makes the specification non-simple, and only the listed codes
            // pass IsLocationMet.
            Assert.False(specification.IsSimple());
            Assert.True(specification.CanReuseChannel());
            Assert.Equal("books", specification.Group);
        }

        [Fact]
        public void SpecificationWithoutLocationsAcceptsAnyAndHasEmptyGroup()
        {
            // Enable followed by Disable leaves reuse off, so the last call decides the setting.
            var specification = new ChannelSpecificationBuilder().EnableChannelReusing().DisableChannelReusing().Build();

            Assert.True(specification.IsSimple());
            Assert.True(specification.IsLocationMet("US"));
            Assert.False(specification.CanReuseChannel());
            // With no group set, Group comes back as an empty string rather than null.
            Assert.Equal(string.Empty, specification.Group);
        }

        [Fact]
        public void LeaseManagerCountsOnlyRegistrationsInsideThePeriod()
        {
            var leases = new LeaseManager<string>();
            leases.Register("a");
            leases.Register("a");
            // The pause separates the first two registrations from the third: a 200 ms window sees
            // only the last one (1), while a one-minute window sees all three (3).
            Thread.Sleep(300);
            leases.Register("a");

            Assert.Equal(3, leases.GetCount("a", TimeSpan.FromMinutes(1)));
            Assert.Equal(1, leases.GetCount("a", TimeSpan.FromMilliseconds(200)));
            // A key never registered counts 0 rather than throwing.
            Assert.Equal(0, leases.GetCount("b", TimeSpan.FromMinutes(1)));
        }

        [Fact]
        public void PostponeManagerHoldsUntilTheDeadlineAndOnlyExtends()
        {
            var postponed = new PostponeManager<string>();
            postponed.Add("a", TimeSpan.FromMilliseconds(400));
            // The shorter 50 ms postponement does not cut the existing 400 ms one short, so "a" is
            // still held at about 150 ms.
            postponed.Add("a", TimeSpan.FromMilliseconds(50));

            Assert.True(postponed.Exists("a"));
            Thread.Sleep(150);
            Assert.True(postponed.Exists("a"));
            // After about 550 ms in total the 400 ms deadline has passed and "a" is gone.
            Thread.Sleep(400);
            Assert.False(postponed.Exists("a"));
            Assert.False(postponed.Exists("b"));
        }

        [Fact]
        public void CookieFixerAddsDotlessDomainKey()
        {
            var container = new CookieContainer();
            // The cookie domain has a leading dot, and after Fix a lookup for the bare example.org
            // address is expected to find it.
            container.Add(new Cookie("sid", "1", "/", ".example.org"));

            CookieContainerFixer.Fix(container);

            Assert.Equal("1", container.GetCookies(new Uri("http://example.org/")) ["sid"].Value);
        }
    }
}
