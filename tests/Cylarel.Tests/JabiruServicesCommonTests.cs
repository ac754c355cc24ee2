/*
 * Checks the security fault's default message and how SettingsList behaves: sorted keys, rejected
 * duplicates, a text round trip, both indexers and conversion to and from a sorted dictionary.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cylarel.Jabiru.Services.Common;
    using Xunit;

    public class JabiruServicesCommonTests
    {
        [Fact]
        public void NewSecurityFaultCarriesThePermissionDeniedMessage()
        {
            Assert.Equal("Permission denied: you are not allowed to perform the requested action.", new SecurityFault().Message);
        }

        [Fact]
        public void SettingsListKeepsSortedPairsAndRoundTripsThroughItsString()
        {
            SettingsList settings = new SettingsList();
            settings.Add("Zone", "west");
            settings.Add("Account", "alice");

            // Keys come back sorted, not in insertion order, since Zone was added before Account.
            Assert.Equal(new[] { "Account", "Zone" }, settings.Select(s => s.Key));
            Assert.Equal("west", settings["Zone"]);
            Assert.True(settings.ContainsKey("Account"));
            Assert.Throws<ArgumentException>(() => settings.Add("Zone", "east"));

            // ToString and the string constructor undo each other here, and an empty list maps to
            // the empty string and back to an empty list.
            SettingsList copy = new SettingsList(settings.ToString());
            Assert.True(settings.Equals(copy));
            Assert.Equal("alice", copy["Account"]);
            Assert.Equal(string.Empty, new SettingsList().ToString());
            Assert.Empty(new SettingsList(string.Empty));

            copy["Zone"] = "east";
            Assert.False(settings.Equals(copy));

            // Setting by position replaces the entry there: index 0 holds Account, the first
            // sorted key, so Account is gone and Bank takes its place.
            copy[0] = new Setting { Key = "Bank", Value = "north" };
            Assert.Equal("north", copy["Bank"]);
            Assert.False(copy.ContainsKey("Account"));
            // Index 2 equals Count, so the positional setter rejects it instead of appending, and
            // Count stays 2.
            Assert.Throws<ArgumentOutOfRangeException>(() => copy[2] = new Setting { Key = "Extra", Value = "x" });
            Assert.Equal(2, copy.Count);

            SortedDictionary<string, string> pairs = settings.ToSortedDictionary();
            Assert.Equal("west", pairs["Zone"]);
            Assert.True(settings.Equals(SettingsList.FromSortedDictionary(pairs)));
        }
    }
}
