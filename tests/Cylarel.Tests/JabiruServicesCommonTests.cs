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

            Assert.Equal(new[] { "Account", "Zone" }, settings.Select(s => s.Key));
            Assert.Equal("west", settings["Zone"]);
            Assert.True(settings.ContainsKey("Account"));
            Assert.Throws<ArgumentException>(() => settings.Add("Zone", "east"));

            SettingsList copy = new SettingsList(settings.ToString());
            Assert.True(settings.Equals(copy));
            Assert.Equal("alice", copy["Account"]);
            Assert.Equal(string.Empty, new SettingsList().ToString());
            Assert.Empty(new SettingsList(string.Empty));

            copy["Zone"] = "east";
            Assert.False(settings.Equals(copy));

            SortedDictionary<string, string> pairs = settings.ToSortedDictionary();
            Assert.Equal("west", pairs["Zone"]);
            Assert.True(settings.Equals(SettingsList.FromSortedDictionary(pairs)));
        }
    }
}
