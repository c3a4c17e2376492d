/*
 * Perspective zoom modes: field of view or translation, with FIELD_OF_VIEW as 0 and the default.
 */
namespace Match3Museum
{
    public enum PerspectiveZoomMode
    {
        FIELD_OF_VIEW, TRANSLATION
    }
}
