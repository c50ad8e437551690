/*
 * Reads the typed MySection from the test assembly's configuration file through
 * Section.GetSection.
 */
using Privilio.Profile;
using Xunit;

namespace Tests
{
    public class ProfileSectionTests
    {
        // The MySection of this assembly's App.config
        [Fact]
        public void ReadsTheTypedSectionOfTheConfigFile()
        {
            Section section = Section.GetSection();
            // Settings are found by key or by index, and an absent key gives null.
            Assert.Equal(2, section.MySettings.Count);
            Assert.Equal("c", section.MySettings["second"].MyValue1);
            Assert.Equal("b", section.MySettings[0].MyValue2);
            Assert.Null(section.MySettings["third"]);
        }
    }
}
