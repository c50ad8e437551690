/*
 * Runs the same read, write and cancel checks over the three Profile formats: XML, INI and
 * .config. Make builds each one from a small file in a temporary folder. After writing, Reopen
 * opens a new object on the same path, so values are read back from the file rather than from the
 * first object. The last test covers the .config group that holds sections by default.
 */
using System;
using System.IO;
using System.Xml;
using Privilio.Profile;
using Xunit;

namespace Tests
{
    public class ProfileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "privilio-profile-" + Guid.NewGuid().ToString("N"));

        public ProfileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private Profile Make(string format)
        {
            string path = Path.Combine(dir, "app." + format);
            switch (format)
            {
                case "xml":
                    // XML and config entries carry a type attribute that GetValue hands back; INI
                    // entries have none.
                    File.WriteAllText(path, "<profile><section name=\"Paths\\In\"><entry name=\"Folder\" type=\"directory\">/in</entry></section></profile>");
                    return new Xml(path);
                case "ini":
                    // The INI file has a comment line and a second section, Other, which the
                    // cancel test writes to.
                    File.WriteAllText(path, "; comment\n[Paths\\In]\nFolder = /in\n[Other]\nx=1\n");
                    return new Ini(path);
                default:
                    File.WriteAllText(path, "<configuration><startup/><Paths><add key=\"Folder\" value=\"/in\" type=\"directory\"/></Paths></configuration>");
                    // With GroupName null, sections are read straight under configuration, where
                    // Paths sits here. By default they sit under a group, as the last test shows.
                    return new Config(path) { GroupName = null };
            }
        }

        private static Profile Reopen(Profile profile)
        {
            if (profile is Config)
            {
                // A config reopened without GroupName null would look inside the group and miss
                // Paths.
                return new Config(profile.Name) { GroupName = null };
            }
            return profile is Ini ? (Profile)new Ini(profile.Name) : new Xml(profile.Name);
        }

        [Theory]
        [InlineData("xml", "Paths\\In")]
        [InlineData("ini", "Paths\\In")]
        [InlineData("config", "Paths")]
        public void ReadsAndWritesEntries(string format, string section)
        {
            Profile profile = Make(format);
            Assert.Contains(section, profile.GetSectionNames());
            Assert.Equal(new[] { "Folder" }, profile.GetEntryNames(section));
            object attributes;
            Assert.Equal("/in", profile.GetValue(section, "Folder", out attributes));
            if (format == "ini")
            {
                Assert.Null(attributes);
            }
            else
            {
                // The XML-based formats return the entry's attributes as an
                // XmlAttributeCollection.
                Assert.Equal("directory", ((XmlAttributeCollection)attributes)["type"].Value);
            }

            ProfileChangedArgs changed = null;
            // The handler keeps only the last event, so after three writes it holds the one for
            // Flag.
            profile.Changed += (s, e) => changed = e;
            profile.SetValue(section, "Folder", "/data");
            profile.SetValue(section, "Count", 3);
            // Writing to a section that does not exist creates it.
            profile.SetValue("New", "Flag", true);
            Assert.Equal(ProfileChangeType.SetValue, changed.ChangeType);
            Assert.Equal("Flag", changed.Entry);

            Profile again = Reopen(profile);
            Assert.Equal("/data", again.GetValue(section, "Folder", out attributes));
            // Non-string values are stored as text: 3 reads back as "3" and true as "True".
            Assert.Equal("3", again.GetValue(section, "Count", out attributes));
            Assert.Equal("True", again.GetValue("New", "Flag", out attributes));
        }

        [Theory]
        [InlineData("xml")]
        [InlineData("ini")]
        [InlineData("config")]
        public void CancelledChangeAndAbsentNames(string format)
        {
            Profile profile = Make(format);
            string before = File.ReadAllText(profile.Name);
            bool changed = false;
            // Cancelling in Changing must stop the write, so the file text stays the same and
            // Changed is not raised.
            profile.Changing += (s, e) => e.Cancel = true;
            profile.Changed += (s, e) => changed = true;
            profile.SetValue("Other", "x", "2");
            Assert.Equal(before, File.ReadAllText(profile.Name));
            Assert.False(changed);

            object attributes;
            Assert.Null(profile.GetValue("Missing", "Folder", out attributes));
            Assert.Null(profile.GetValue(profile.GetSectionNames()[0], "Missing", out attributes));
            Assert.Empty(profile.GetEntryNames("Missing"));
            // A missing INI file gives null for its section names, not an empty array.
            Assert.Null(new Ini(Path.Combine(dir, "none.ini")).GetSectionNames());
        }

        [Fact]
        public void ConfigSectionsSitUnderTheGroup()
        {
            string path = Path.Combine(dir, "app.exe.config");
            // The file does not exist yet; SetValue creates it.
            var config = new Config(path);
            config.SetValue("Paths", "Folder", "/in");
            Assert.Equal("/in", new Config(path).GetValue("Paths", "Folder", out object attributes));
            // Read with no group, the only top-level section is "profile", so that is the default
            // group name.
            Assert.Equal(new[] { "profile" }, new Config(path) { GroupName = null }.GetSectionNames());
        }
    }
}
