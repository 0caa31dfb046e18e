/*
 * Holds the metadata of one media item given to the renderer and fills it from a UPnP DIDL-Lite
 * XML string. The constructor sets placeholder values: type UNKNOWN, title "-", empty URI and
 * album, date "UNKNOWN" and size 0. ReadDIDLString overwrites only the values whose elements it
 * finds, so missing elements keep the placeholders or earlier values. It looks only at the first
 * child of the document's root element, classifies that child by the text of its upnp:class, and
 * copies its dc:title, dc:date and upnp:album.
 */
using System;
using System.Xml;

using MediaPortal.ServiceImplementations;

namespace UPNP_RendererPlugin
{
    public class mediaElement
    {
        string pluginName;

        mediaElementType elementType;
        /// <summary>
        /// The escaped XML from the last ReadDIDLString call. It is set before parsing, so it keeps
        /// that text even when parsing fails.
        /// </summary>
        string elementMetaData;  // MetaData
        string elementTitle; // Title
        string elementURI; // URI
        string elementAlbum; // Album
        string elementDate; // Date
        /// <summary>
        /// ReadDIDLString never sets this; it changes only through ElementSize.
        /// </summary>
        int elementSize; // Size

        public mediaElement(string PluginName)
        {
            pluginName = PluginName;
            elementType = mediaElementType.UNKNOWN;
            elementTitle = "-";
            elementURI = "";
            elementAlbum = "";
            elementDate = "UNKNOWN";
            elementSize = 0;
        }

        #region properties
        public mediaElementType ElementType
        {
            get
            {
                return elementType;
            }
            set
            {
                elementType = value;
            }
        }

        public string ElementTitle
        {
            get
            {
                return elementTitle;
            }
            set
            {
                elementTitle = value;
            }
        }

        public string ElementURI
        {
            get
            {
                return elementURI;
            }
            set
            {
                elementURI = value;
            }
        }

        public string ElementAlbum
        {
            get
            {
                return elementAlbum;
            }
            set
            {
                elementAlbum = value;
            }
        }

        public string ElementDate
        {
            get
            {
                return elementDate;
            }
            set
            {
                elementDate = value;
            }
        }

        public int ElementSize
        {
            get
            {
                return elementSize;
            }
            set
            {
                elementSize = value;
            }
        }
        #endregion properties

        public Boolean ReadDIDLString(string metaData)
        {
            try
            {
                // A bare "& " is not valid XML and would make LoadXml throw. Only an ampersand
                // followed by a space is escaped, so "a & b" becomes "a &amp; b"; an ampersand
                // with no space after it is left as it is.
                elementMetaData = metaData.Replace("& ", "&amp; ");
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // metadata refers to.
                doc.XmlResolver = null;
                doc.LoadXml(elementMetaData);
                // The XPath prefixes below resolve through this manager, so each prefix must map
                // to the exact namespace URI used in the DIDL document, or SelectSingleNode finds
                // nothing.
                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
                namespaceManager.AddNamespace("dc", @"http://purl.org/dc/elements/1.1/");
                namespaceManager.AddNamespace("upnp", @"urn:schemas-upnp-org:metadata-1-0/upnp/");
                namespaceManager.AddNamespace("res", @"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/");
                namespaceManager.AddNamespace("pv", @"http://www.pv.com/pvns/");

                // Only the first child of the root, typically the single item or container, is
                // read; later siblings are ignored. If the root has no children, item is null, the
                // next line throws, and the catch returns false.
                XmlNode item = doc.DocumentElement.FirstChild;

               
                // An item without child nodes returns false and leaves every field except
                // elementMetaData unchanged.
                if (item.HasChildNodes)
                {
                    // GET TYPE FROM OBJECT
                    // urn:schemas-upnp-org:metadata-1-0/upnp/:class = object.item.audioItem
                    if (item.SelectSingleNode("upnp:class", namespaceManager) != null)
                    {
                        // Tested in order as case-insensitive substrings. For example,
                        // "object.item.videoItem.movie" becomes VIDEO_ELEMENT and
                        // "object.item.imageItem.photo" becomes PHOTO_ELEMENT. A class that
                        // contains none of the three words leaves elementType as it was.
                        if (item.SelectSingleNode("upnp:class", namespaceManager).InnerText.ToLower().Contains("audio"))
                        {
                            elementType = mediaElementType.MUSIC_ELEMENT;
                        }
                        else if (item.SelectSingleNode("upnp:class", namespaceManager).InnerText.ToLower().Contains("video"))
                        {
                            elementType = mediaElementType.VIDEO_ELEMENT;
                        }
                        else if (item.SelectSingleNode("upnp:class", namespaceManager).InnerText.ToLower().Contains("photo"))
                        {
                            elementType = mediaElementType.PHOTO_ELEMENT;
                        }
                    }

                    // GET TITLE (NEW)
                    // dc:title = I Won't Let The Sun Go Down
                    if (item.SelectSingleNode("dc:title", namespaceManager) != null)
                    {
                        // InnerText joins all text under the node. An absent dc:title leaves the
                        // previous title, "-" on a fresh instance.
                        elementTitle = item.SelectSingleNode("dc:title", namespaceManager).InnerText;
                    }
                   
                    // GET YEAR (NEW)
                    // dc:date=2005-08-01
                    if (item.SelectSingleNode("dc:date", namespaceManager) != null)
                    {
                        elementDate = item.SelectSingleNode("dc:date", namespaceManager).InnerText;
                    }

                    // GET ALBUM (NEW)
                    if (item.SelectSingleNode("upnp:album", namespaceManager) != null)
                    {
                        elementAlbum = item.SelectSingleNode("upnp:album", namespaceManager).InnerText;
                    }

                    // True as soon as the item has children, even if none of the class, title,
                    // date or album elements was present.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Parse or lookup errors are logged and give false. Values assigned before the
                // exception stay in place.
                Log.Error("[{0}:] error readDIDL : {1}", pluginName, ex.Message);
                return false;
            }
        }
    }
}
