/*
 * Extends the media element with music track fields, each preset to a placeholder such as "-", "0"
 * or "00:00:00"; no member reads or sets them.
 */
using System;

namespace UPNP_RendererPlugin
{
    class mediaMusicElement : mediaElement
    {
        string pluginName;

        string currentTrackInterpret = "-";
        string currentTrackGenre = "-";
        string currentTrackAlbumArtist = "-";
        string currentTrackBitrate = "0";
        string currentTrackProtocolInfo = "-";
        string currentTrackRating = "0";
        string currentTrackExtension = "-";
        string currentTrackThumbnail = String.Empty;
        string currentTrackDuration = "00:00:00";

        public mediaMusicElement(string PluginName)
            : base(PluginName)
        {
            // Sets this class's own copy; base(PluginName) sets the base class's private field.
            pluginName = PluginName;
        }
    }


}
