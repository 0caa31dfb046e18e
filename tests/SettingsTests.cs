/*
 * Checks MP_UpnpRenderer_Settings against a real mediaportal.xml. Each test runs with an empty
 * temporary folder as the working directory, which the Config stub uses as the config folder, so
 * the file written by writeConfig or SaveSettings is the file read back. The tests cover defaults,
 * entries that override them, rejected values, a save-and-read round trip, a failed write, and
 * PictureSlideTime reading the file again. The folder is deleted after each test.
 */
using System;
using System.IO;
using Xunit;

namespace UPNP_RendererPlugin.Tests
{
    /// <summary>
    /// The config folder is the working directory, so every test that uses it stays in this class
    /// and runs in a fresh folder of its own.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the directory
        /// before the constructor changes it, and Dispose can restore it.
        /// </summary>
        readonly string previousDirectory = Directory.GetCurrentDirectory();
        /// <summary>
        /// xUnit creates a new instance for each test, and GetRandomFileName gives each instance a
        /// fresh name, so every test has its own folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public SettingsTests()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            // The old directory is restored before deleting, because on Windows a folder that is
            // the current directory cannot be removed.
            Directory.SetCurrentDirectory(previousDirectory);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Each call rewrites the whole file with both sections. The entries go into UPnPRenderer
        /// and speed goes into pictures, and an empty string leaves that section empty.
        /// </summary>
        static void writeConfig(string entries, string speed = "")
        {
            File.WriteAllText("mediaportal.xml", "<profile><section name=\"UPnPRenderer\">" + entries
                + "</section><section name=\"pictures\">" + speed + "</section></profile>");
        }

        /// <summary>
        /// Builds the settings the same way the example program does and loads them from the
        /// mediaportal.xml in the working directory.
        /// </summary>
        static MP_UpnpRenderer_Settings read()
        {
            MP_UpnpRenderer_Settings settings = new MP_UpnpRenderer_Settings("UPnPRenderer");
            settings.ReadSettings();
            return settings;
        }

        [Fact]
        public void ReadSettings_WithoutFile_KeepsDefaults()
        {
            MP_UpnpRenderer_Settings settings = read();

            Assert.Equal("Mediaportal", settings.Renderer_name);
            Assert.Equal("UPnPRenderer V2", settings.Renderer_model);
            Assert.Equal("Play Now", settings.Renderer_playwindow);
            Assert.True(settings.Renderer_playwindowActive);
            Assert.True(settings.Renderer_playVideoFullscreen);
            Assert.True(settings.Renderer_checkBoxCacheMP4);
            Assert.False(settings.Renderer_musicThumbnailLibrary);
            Assert.False(settings.Renderer_PhotoViewerActive);
            Assert.False(settings.Renderer_checkBoxUpnpPlaying);
            Assert.Equal(2, settings.Renderer_notifyTimeSec);
        }

        [Fact]
        public void ReadSettings_EntriesReplaceDefaults()
        {
            // One entry of each kind is covered: a string, a bool switched off with no, a bool
            // switched on with yes, and an integer.
            writeConfig("<entry name=\"renderer_name\">Living room</entry>"
                + "<entry name=\"renderer_playwindowActive\">no</entry>"
                + "<entry name=\"renderer_PhotoViewerActive\">yes</entry>"
                + "<entry name=\"renderer_notifyTimeSec\">5</entry>");

            MP_UpnpRenderer_Settings settings = read();

            Assert.Equal("Living room", settings.Renderer_name);
            Assert.False(settings.Renderer_playwindowActive);
            Assert.True(settings.Renderer_PhotoViewerActive);
            Assert.Equal(5, settings.Renderer_notifyTimeSec);
        }

        [Fact]
        public void ReadSettings_EmptyOrNonNumericEntries_KeepDefaults()
        {
            // The expected defaults show that empty text is not taken as a description, and that
            // the non-numeric soon leaves the notify time at 2.
            writeConfig("<entry name=\"renderer_description\"></entry>"
                + "<entry name=\"renderer_notifyTimeSec\">soon</entry>");

            MP_UpnpRenderer_Settings settings = read();

            Assert.Equal("Mediaportal Upnp Renderer process plugin", settings.Renderer_description);
            Assert.Equal(2, settings.Renderer_notifyTimeSec);
        }

        [Fact]
        public void SaveSettings_ChangedOptions_ComeBackAfterRead()
        {
            // This object is never read from disk, so only the values set here and the
            // constructor's defaults can reach the file.
            MP_UpnpRenderer_Settings settings = new MP_UpnpRenderer_Settings("UPnPRenderer");
            settings.Renderer_name = "Kitchen";
            settings.Renderer_description = "Upstairs";
            settings.Renderer_playwindow = "Now Playing";
            settings.Renderer_playwindowActive = false;
            settings.Renderer_playVideoFullscreen = false;
            settings.Renderer_musicThumbnailLibrary = true;
            settings.Renderer_PhotoViewerActive = true;
            settings.Renderer_checkBoxCacheMP4 = false;
            settings.Renderer_checkBoxUpnpPlaying = true;
            settings.Renderer_notifyTimeSec = 7;

            // A second object read from disk is checked instead of this one, so each value must
            // have come back through the file.
            Assert.True(settings.SaveSettings());
            MP_UpnpRenderer_Settings saved = read();

            Assert.Equal("Kitchen", saved.Renderer_name);
            Assert.Equal("Upstairs", saved.Renderer_description);
            Assert.Equal("Now Playing", saved.Renderer_playwindow);
            Assert.False(saved.Renderer_playwindowActive);
            Assert.False(saved.Renderer_playVideoFullscreen);
            Assert.True(saved.Renderer_musicThumbnailLibrary);
            Assert.True(saved.Renderer_PhotoViewerActive);
            Assert.False(saved.Renderer_checkBoxCacheMP4);
            Assert.True(saved.Renderer_checkBoxUpnpPlaying);
            Assert.Equal(7, saved.Renderer_notifyTimeSec);
            // The file is also expected to hold a renderer_stopLastWindow entry of yes, an option
            // with no property checked above.
            Assert.Contains("<entry name=\"renderer_stopLastWindow\">yes</entry>", File.ReadAllText("mediaportal.xml"));
        }

        [Fact]
        public void SaveSettings_WhenFileCannotBeWritten_ReturnsFalse()
        {
            // A folder named mediaportal.xml means no file can be written at that path.
            // SaveSettings is expected to report this as false rather than throw.
            Directory.CreateDirectory("mediaportal.xml");

            Assert.False(new MP_UpnpRenderer_Settings("UPnPRenderer").SaveSettings());
        }

        [Fact]
        public void PictureSlideTime_FollowsConfigOnEachAccess()
        {
            // With no config file, the slide time is expected to be 4.
            MP_UpnpRenderer_Settings settings = read();
            Assert.Equal(4, settings.PictureSlideTime);

            // The file changes after the object was read, so the assert that follows shows the
            // value is looked up again on each access rather than kept from ReadSettings.
            writeConfig("", "<entry name=\"speed\">9</entry>");

            Assert.Equal(9, settings.PictureSlideTime);
        }
    }
}
