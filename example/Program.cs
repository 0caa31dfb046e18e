/*
 * Exercises the renderer settings and the DIDL-Lite reader from the console. One
 * MP_UpnpRenderer_Settings object is read at the start, printed, and saved at the end. Each
 * argument gets its own new mediaElement, so a failed read cannot show fields left over from an
 * earlier file.
 */
using System;
using System.IO;

namespace UPNP_RendererPlugin
{
    /// <summary>
    /// Does the host's part: loads the settings from mediaportal.xml in the working directory,
    /// shows them, reads each DIDL-Lite file named on the command line and saves the settings.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // The section name chosen here is the section of mediaportal.xml that is read and
            // written. The tests use the same name.
            MP_UpnpRenderer_Settings settings = new MP_UpnpRenderer_Settings("UPnPRenderer");
            // With no mediaportal.xml present, the tests expect the defaults to remain, so the
            // printout then shows the defaults.
            settings.ReadSettings();

            Console.WriteLine("name: " + settings.Renderer_name);
            Console.WriteLine("manufacturer: " + settings.Renderer_manufacturer);
            Console.WriteLine("model: " + settings.Renderer_model);
            Console.WriteLine("description: " + settings.Renderer_description);
            Console.WriteLine("play window: " + settings.Renderer_playwindow);
            Console.WriteLine("play video fullscreen: " + settings.Renderer_playVideoFullscreen);
            Console.WriteLine("play window active: " + settings.Renderer_playwindowActive);
            Console.WriteLine("music thumbnail library: " + settings.Renderer_musicThumbnailLibrary);
            Console.WriteLine("photo viewer active: " + settings.Renderer_PhotoViewerActive);
            Console.WriteLine("cache MP4: " + settings.Renderer_checkBoxCacheMP4);
            Console.WriteLine("upnp playing: " + settings.Renderer_checkBoxUpnpPlaying);
            Console.WriteLine("notify time (s): " + settings.Renderer_notifyTimeSec);
            // The tests expect this value to be looked up in the speed entry of the pictures
            // section on each access, giving 4 when that entry is absent.
            Console.WriteLine("picture slide time: " + settings.PictureSlideTime);

            foreach (string file in args)
            {
                mediaElement element = new mediaElement("UPnPRenderer");
                // File.ReadAllText throws for a missing or unreadable path, which ends the run
                // before the settings are saved. A false return only means the text could not be
                // parsed.
                if (element.ReadDIDLString(File.ReadAllText(file)))
                {
                    Console.WriteLine("{0}: {1}, \"{2}\", {3}, {4}", file, element.ElementType,
                        element.ElementTitle, element.ElementDate, element.ElementAlbum);
                }
                else
                {
                    Console.WriteLine("{0}: could not be read", file);
                }
            }

            // The tests expect a failed write, such as when mediaportal.xml is a folder, to come
            // back as false rather than as an exception.
            Console.WriteLine(settings.SaveSettings() ? "settings stored" : "settings not stored");
        }
    }
}
