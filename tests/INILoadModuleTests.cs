/*
 * Checks what INILoadModule writes under the current user's profile keys for a given model and
 * ReaderMode.ini. Each test calls Run, which clears the registry tree, writes the ini beside the
 * built program and starts it with the model as DMI product name. Read and Exists then open each
 * profile key anew to check the result. The tests expect the Default profile from the unprefixed
 * keys, MovieDefault or BrightDefault from MOVIE_ or BRIGHT_ keys, and fixed values for keys the
 * section leaves out.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ReaderMode.Tests
{
    public class INILoadModuleTests
    {
        private const string ProfilesKey = @"Software\GALRALIO\ReaderMode\";

        private static void Run(string model, string ini, string arguments = "")
        {
            // Removes the whole tree, without throwing when it is absent, so Exists sees only keys
            // that this run wrote.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\GALRALIO", false);
            // Each run overwrites the ini that the previous test left beside the built program.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(Built.PathOf("INILoadModule")), "ReaderMode.ini"), ini);
            Built.Run(Built.StartInfo("INILoadModule", model, arguments));
        }

        /// <summary>
        /// Reads a value back with every key closed again, as Mono caches an open key's values.
        /// </summary>
        private static object Read(string profile, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProfilesKey + profile))
            {
                // Null when this profile's key was not written.
                return key?.GetValue(name);
            }
        }

        private static bool Exists(string profile)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProfilesKey + profile))
            {
                return key != null;
            }
        }

        [Fact]
        public void WritesTheModelsProfilesWithDefaultsForMissingKeys()
        {
            Run("15Z960-G.AA7SK",
                "[15Z960-G]\nIGFX_REDGAMMA=1\n" +
                "[15Z960]\nMTV_INTERFACE=1\nIGFX_REDGAMMA=7\nIGFX_BLUEBRIGHTNESS=-100\nSYSTEM_BRIGHTNESS=80\n" +
                "MOVIE_IGFX_REDGAMMA=3\nMOVIE_SYSTEM_BRIGHTNESS=90\n");

            // For model 15Z960-G.AA7SK the test expects the [15Z960] values, not the [15Z960-G]
            // ones: 7 rather than 1 for IGFX_REDGAMMA, 10 for the missing IGFX_GREENGAMMA, and -40
            // rather than the file's -100 for IGFX_BLUEBRIGHTNESS.
            Assert.Equal(1, Read("Default", "MTV_INTERFACE"));
            Assert.Equal(7, Read("Default", "IGFX_REDGAMMA"));
            Assert.Equal(10, Read("Default", "IGFX_GREENGAMMA"));
            Assert.Equal(-40, Read("Default", "IGFX_BLUEBRIGHTNESS"));
            Assert.Equal(50, Read("Default", "IGFX_GREENCONTRAST"));
            Assert.Equal(80, Read("Default", "SYSTEM_BRIGHTNESS"));
            // MovieDefault takes the MOVIE_ values and otherwise the same values as Default;
            // BrightDefault is not expected for this model.
            Assert.Equal(1, Read("MovieDefault", "MTV_INTERFACE"));
            Assert.Equal(3, Read("MovieDefault", "IGFX_REDGAMMA"));
            Assert.Equal(-40, Read("MovieDefault", "IGFX_BLUEBRIGHTNESS"));
            Assert.Equal(90, Read("MovieDefault", "SYSTEM_BRIGHTNESS"));
            Assert.False(Exists("BrightDefault"));
        }

        [Fact]
        public void A15U560WritesBrightDefaultAndNoMovieDefault()
        {
            Run("15U560-K.AH50K", "[15U560]\nIGFX_REDGAMMA=5\nBRIGHT_IGFX_REDGAMMA=4\n");

            Assert.Equal(5, Read("Default", "IGFX_REDGAMMA"));
            Assert.Equal(4, Read("BrightDefault", "IGFX_REDGAMMA"));
            Assert.Equal(10, Read("BrightDefault", "IGFX_GREENGAMMA"));
            Assert.False(Exists("MovieDefault"));
        }

        [Fact]
        public void MTVAsTheFirstArgumentWritesNothing()
        {
            // /MTV as first argument leaves the registry empty, while another argument such as
            // /OTHER still lets the profile be written.
            Run("15Z960-G.AA7SK", "[15Z960]\nIGFX_REDGAMMA=7\n", "/MTV");
            Assert.False(Exists("Default"));

            Run("15Z960-G.AA7SK", "[15Z960]\nIGFX_REDGAMMA=7\n", "/OTHER");
            Assert.Equal(7, Read("Default", "IGFX_REDGAMMA"));
        }

        [Fact]
        public void NoModelWritesTheDefaults()
        {
            // With an empty model the ini's 7 is not used and the defaults are expected instead.
            Run("", "[15Z960]\nIGFX_REDGAMMA=7\n");
            Assert.Equal(10, Read("Default", "IGFX_REDGAMMA"));
            Assert.Equal(-40, Read("Default", "IGFX_BLUEBRIGHTNESS"));
        }

        [Fact]
        public void ANonNumericValueWritesNothing()
        {
            // One non-numeric value is expected to stop every write, even of the valid
            // IGFX_REDGAMMA.
            Run("15Z960-G.AA7SK", "[15Z960]\nIGFX_REDGAMMA=7\nIGFX_GREENGAMMA=bright\n");
            Assert.False(Exists("Default"));
        }
    }
}
