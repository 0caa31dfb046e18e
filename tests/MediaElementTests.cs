/*
 * Checks mediaElement.ReadDIDLString against small DIDL-Lite documents. The didl helper wraps item
 * content in a DIDL-Lite root that declares the dc and upnp prefixes. The tests then check the
 * returned flag and the type, title, date and album fields. A read that fails is expected to
 * return false and leave every field as it was.
 */
using Xunit;

namespace UPNP_RendererPlugin.Tests
{
    public class MediaElementTests
    {
        /// <summary>
        /// The item content is pasted in as raw text inside a single item whose id is 1, with the
        /// default, dc and upnp namespaces already declared on the root.
        /// </summary>
        static string didl(string itemContent)
        {
            return "<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\""
                + " xmlns:dc=\"http://purl.org/dc/elements/1.1/\""
                + " xmlns:upnp=\"urn:schemas-upnp-org:metadata-1-0/upnp/\">"
                + "<item id=\"1\">" + itemContent + "</item></DIDL-Lite>";
        }

        [Fact]
        public void ReadDIDLString_AudioItem_GivesMusicWithItsDetails()
        {
            mediaElement element = new mediaElement("UPnPRenderer");

            bool read = element.ReadDIDLString(didl(
                "<dc:title>Sun & Moon</dc:title><dc:date>2005-08-01</dc:date>"
                + "<upnp:album>Lights</upnp:album><upnp:class>object.item.audioItem.musicTrack</upnp:class>"));

            Assert.True(read);
            Assert.Equal(mediaElementType.MUSIC_ELEMENT, element.ElementType);
            Assert.Equal("Sun & Moon", element.ElementTitle);
            Assert.Equal("2005-08-01", element.ElementDate);
            Assert.Equal("Lights", element.ElementAlbum);
        }

        /// <summary>
        /// The cases expect audioVideoItem to count as music. A class that matches none of the
        /// three kinds still reads successfully, with the type set to UNKNOWN.
        /// </summary>
        [Theory]
        [InlineData("object.item.videoItem.movie", mediaElementType.VIDEO_ELEMENT)]
        [InlineData("object.item.imageItem.photo", mediaElementType.PHOTO_ELEMENT)]
        [InlineData("object.item.audioVideoItem", mediaElementType.MUSIC_ELEMENT)]
        [InlineData("object.item.textItem", mediaElementType.UNKNOWN)]
        public void ReadDIDLString_ClassDecidesType(string upnpClass, mediaElementType expected)
        {
            mediaElement element = new mediaElement("UPnPRenderer");

            Assert.True(element.ReadDIDLString(didl("<upnp:class>" + upnpClass + "</upnp:class>")));
            Assert.Equal(expected, element.ElementType);
        }

        /// <summary>
        /// Four failing inputs are covered: malformed XML (an undeclared dc prefix and an unclosed
        /// title), null, a root with no item, and an item with no upnp:class.
        /// </summary>
        [Theory]
        [InlineData("<DIDL-Lite><item><dc:title>x</item></DIDL-Lite>")]
        [InlineData(null)]
        [InlineData("<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\"></DIDL-Lite>")]
        [InlineData("<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\"><item id=\"1\"/></DIDL-Lite>")]
        public void ReadDIDLString_Unreadable_ReturnsFalseAndKeepsFields(string metaData)
        {
            mediaElement element = new mediaElement("UPnPRenderer");
            // The fields are preset to values a successful read would not produce, so any read
            // that cleared or overwrote them would fail the asserts below.
            element.ElementType = mediaElementType.VIDEO_ELEMENT;
            element.ElementTitle = "Before";
            element.ElementDate = "2001";
            element.ElementAlbum = "Kept";

            Assert.False(element.ReadDIDLString(metaData));
            Assert.Equal(mediaElementType.VIDEO_ELEMENT, element.ElementType);
            Assert.Equal("Before", element.ElementTitle);
            Assert.Equal("2001", element.ElementDate);
            Assert.Equal("Kept", element.ElementAlbum);
        }
    }
}
