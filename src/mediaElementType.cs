namespace UPNP_RendererPlugin
{
    /// <summary>
    /// The kind of media an element holds, as ReadDIDLString takes it from the upnp:class.
    /// </summary>
    public enum mediaElementType
    {
        UNKNOWN,
        MUSIC_ELEMENT,
        VIDEO_ELEMENT,
        PHOTO_ELEMENT
    }
}
