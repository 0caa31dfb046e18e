/*
 * Holds the renderer settings for the UPnP renderer plugin and stores them in MediaPortal's
 * mediaportal.xml, in a section named by the plugin name passed to the constructor. The field
 * initializers are the defaults. ReadSettings overwrites the fields from the config, the
 * properties read and change them in memory, and SaveSettings writes them back. Until ReadSettings
 * is called, the properties return the defaults. The one exception is PictureSlideTime, which goes
 * straight to the file's "pictures" section each time it is read.
 */
using System;
using System.Windows.Forms;

using MediaPortal.GUI.Library;

namespace UPNP_RendererPlugin
{
    class MP_UpnpRenderer_Settings
    {
        string renderer_name = "Mediaportal";
        string renderer_manufacturer = "www.team-mediaportal.com";
        /// <summary>
        /// No initializer here because the value depends on the plugin name; the constructor sets
        /// it.
        /// </summary>
        string renderer_model;
        string renderer_description = "Mediaportal Upnp Renderer process plugin";
        string renderer_playwindow = "Play Now";

        /// <summary>
        /// A count of seconds, loaded and saved under "renderer_notifyTimeSec".
        /// </summary>
        int renderer_notifyTimeSec = 2;

        Boolean renderer_playVideoFullscreen = true;
        Boolean renderer_playwindowActive = true;
        Boolean renderer_musicThumbnailLibrary = false;
        Boolean renderer_stopLastWindow = true;
        Boolean renderer_PhotoViewerActive = false;

        Boolean renderer_checkBoxCacheMP4 = true;
        Boolean renderer_checkBoxUpnpPlaying = false;
        
        /// <summary>
        /// ReadSettings overwrites this with the pictures/speed entry. The PictureSlideTime
        /// property does not return this field; it reads the config again.
        /// </summary>
        int pictureSlideTime = 4000;
        /// <summary>
        /// Config section that holds every setting this class loads and saves, except the picture
        /// speed.
        /// </summary>
        string pluginName ;

        public MP_UpnpRenderer_Settings(string PluginName)
        {
            pluginName = PluginName;
            // Derived from the plugin name, so a plugin named "X" reports model "X V2".
            renderer_model = pluginName + " V2";
        }

        public string Renderer_name
        {
            get
            {
                return renderer_name;
            }
            set
            {
                renderer_name = value;
            }
        }

        /// <summary>
        /// Manufacturer and model have getters only. They are never loaded from or saved to the
        /// config; they appear only in the log lines of ReadSettings and SaveSettings.
        /// </summary>
        public string Renderer_manufacturer
        {
            get
            {
                return renderer_manufacturer;
            }
        }

        public string Renderer_model
        {
            get
            {
                return renderer_model;
            }
        }

        public string Renderer_description
        {
            get
            {
                return renderer_description;
            }
            set
            {
                renderer_description = value;
            }
        }

        public string Renderer_playwindow
        {
            get
            {
                return renderer_playwindow;
            }
            set
            {
                renderer_playwindow = value;
            }
        }

        public bool Renderer_playVideoFullscreen
        {
            get
            {
                return renderer_playVideoFullscreen;
            }
            set
            {
                renderer_playVideoFullscreen = value;
            }
        }

        public bool Renderer_playwindowActive
        {
            get
            {
                return renderer_playwindowActive;
            }
            set
            {
                renderer_playwindowActive = value;
            }
        }

        public bool Renderer_musicThumbnailLibrary
        {
            get
            {
                return renderer_musicThumbnailLibrary;
            }
            set
            {
                renderer_musicThumbnailLibrary = value;
            }
        }

        public bool Renderer_PhotoViewerActive
        {
            get
            {
                return renderer_PhotoViewerActive;
            }
            set
            {
                renderer_PhotoViewerActive = value;
            }
        }

        public bool Renderer_checkBoxCacheMP4
        {
            get
            {
                return renderer_checkBoxCacheMP4;
            }
            set
            {
                renderer_checkBoxCacheMP4 = value;
            }
        }

        public int Renderer_notifyTimeSec
        {
            get
            {
                return renderer_notifyTimeSec;
            }
            set
            {
                renderer_notifyTimeSec = value;
            }
        }

        public bool Renderer_checkBoxUpnpPlaying
        {
            get
            {
                return renderer_checkBoxUpnpPlaying;
            }
            set
            {
                renderer_checkBoxUpnpPlaying = value;
            }
        }

        /// <summary>
        /// Each read opens mediaportal.xml through readSetting and returns the current
        /// pictures/speed value, or 4 if it is absent, whatever ReadSettings loaded earlier.
        /// </summary>
        public int PictureSlideTime
        {
            get
            {
                return readSetting("speed");
            }
        }

        /// <summary>
        /// Creating a new Settings object over mediaportal.xml opens the config, and the using
        /// block disposes it when reading ends.
        /// </summary>
        public void ReadSettings()
        {
            using (MediaPortal.Profile.Settings xmlreader = new MediaPortal.Profile.Settings(MediaPortal.Configuration.Config.GetFile(MediaPortal.Configuration.Config.Dir.Config, "mediaportal.xml")))
            {
                // Read from the shared "pictures" section rather than the plugin's own section,
                // with 4 as the fallback.
                pictureSlideTime = xmlreader.GetValueAsInt("pictures", "speed", 4);

                // read strings
                if (xmlreader.GetValue(pluginName, "renderer_name").Length > 0)
                {
                    // A string is taken only when its stored value is non-empty, so a missing or
                    // empty entry keeps the current value (for example, renderer_name stays
                    // "Mediaportal"). The value is fetched twice: once for the length test and
                    // once for the assignment.
                    renderer_name = xmlreader.GetValue(pluginName, "renderer_name");
                }
                if (xmlreader.GetValue(pluginName, "renderer_description").Length > 0)
                {
                    renderer_description = xmlreader.GetValue(pluginName, "renderer_description");
                }
                if (xmlreader.GetValue(pluginName, "renderer_playwindow").Length > 0)
                {
                    renderer_playwindow = xmlreader.GetValue(pluginName, "renderer_playwindow");
                }

                //read Bools
                renderer_playwindowActive = xmlreader.GetValueAsBool(pluginName, "renderer_playwindowActive", true);
                // Unlike the strings, the booleans are always assigned. Their fallbacks match the
                // field initializers, so a missing key gives the default and also discards
                // anything set through a property before this call.
                renderer_playVideoFullscreen = xmlreader.GetValueAsBool(pluginName, "renderer_playVideoFullscreen", true);
                renderer_musicThumbnailLibrary = xmlreader.GetValueAsBool(pluginName, "renderer_musicThumbnailLibrary", false);
                renderer_stopLastWindow = xmlreader.GetValueAsBool(pluginName, "renderer_stopLastWindow", true);
                renderer_PhotoViewerActive = xmlreader.GetValueAsBool(pluginName, "renderer_PhotoViewerActive", false);
                renderer_checkBoxCacheMP4 = xmlreader.GetValueAsBool(pluginName, "renderer_checkBoxCacheMP4", true);
                
                // Same rule for the int: fallback 2 matches the initializer. SaveSettings writes
                // this value as text, and GetValueAsInt parses it back here.
                renderer_notifyTimeSec = xmlreader.GetValueAsInt(pluginName, "renderer_notifyTimeSec", 2);

                renderer_checkBoxUpnpPlaying = xmlreader.GetValueAsBool(pluginName, "renderer_checkBoxUpnpPlaying", false);

                // The logged summary is name, manufacturer, model and description, joined by
                // newlines.
                Log.Info("[{0}:] settings read from config: {1}", pluginName,
                renderer_name + "\n"
                + renderer_manufacturer + "\n"
                + renderer_model + "\n"
                + renderer_description
                );
            }
        }

        /// <summary>
        /// Accepts only "speed". Any other name throws ArgumentException after the config is
        /// opened; the using block still disposes the reader.
        /// </summary>
        private int readSetting(string SettingName)
        {
            using (MediaPortal.Profile.Settings xmlreader = new MediaPortal.Profile.Settings(MediaPortal.Configuration.Config.GetFile(MediaPortal.Configuration.Config.Dir.Config, "mediaportal.xml")))
            {

                if (SettingName == "speed")
                {
                    return xmlreader.GetValueAsInt("pictures", "speed", 4);
                }
                else
                {
                    throw new ArgumentException("unknown int parameter: " + SettingName, nameof(SettingName));
                }
            }
        }

        /// <summary>
        /// Returns true when every write and the disposal of the writer complete. If anything
        /// inside the try throws, it logs the message and returns false, and keys already written
        /// before the failure are not rolled back.
        /// </summary>
        public Boolean SaveSettings()
        {
            try
            {
                using (MediaPortal.Profile.Settings xmlwriter = new MediaPortal.Profile.Settings(MediaPortal.Configuration.Config.GetFile(MediaPortal.Configuration.Config.Dir.Config, "mediaportal.xml")))
                {
                    // Manufacturer, model and the picture slide time are not written.
                    // renderer_stopLastWindow has no property, so it saves back whatever
                    // ReadSettings loaded, or its default of true.
                    xmlwriter.SetValue(pluginName, "renderer_name", this.renderer_name);
                    xmlwriter.SetValue(pluginName, "renderer_description", this.renderer_description);
                    xmlwriter.SetValue(pluginName, "renderer_playwindow", this.renderer_playwindow);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_playwindowActive", this.renderer_playwindowActive);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_playVideoFullscreen", this.renderer_playVideoFullscreen);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_musicThumbnailLibrary", this.renderer_musicThumbnailLibrary);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_stopLastWindow", this.renderer_stopLastWindow);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_PhotoViewerActive", this.renderer_PhotoViewerActive);
                    xmlwriter.SetValueAsBool(pluginName, "renderer_checkBoxCacheMP4", this.renderer_checkBoxCacheMP4);
                    // Stored as a plain string because the int has no typed setter here;
                    // ReadSettings reads it back with GetValueAsInt.
                    xmlwriter.SetValue(pluginName, "renderer_notifyTimeSec", this.renderer_notifyTimeSec.ToString());
                    xmlwriter.SetValueAsBool(pluginName, "renderer_checkBoxUpnpPlaying", this.renderer_checkBoxUpnpPlaying);
                }
                // Logging happens only after the using block has disposed the writer without
                // throwing.
                Log.Info("[{0}:] settings saved to config: {1}", pluginName,
                renderer_name + "\n"
                + renderer_manufacturer + "\n"
                + renderer_model + "\n"
                + renderer_description
                );
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("[{0}:] Fehler SaveSettings: {1}", pluginName, ex.Message);
                return false;
            }
        }
    }
}
