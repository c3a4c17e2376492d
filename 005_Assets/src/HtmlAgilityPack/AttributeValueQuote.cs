/*
 * Declares HTML parser enums and one interface: quote style, element flags, node kinds, parse
 * error codes and mixed-code fragment kinds.
 */
namespace HtmlAgilityPack
{
    using System;

    public enum AttributeValueQuote
    {
        SingleQuote,
        DoubleQuote
    }

    /// <summary>
    /// Each value is a single bit, so values combine; for example, Empty | Closed gives 6. No
    /// member has the value 0.
    /// </summary>
    [Flags]
    public enum HtmlElementFlag
    {
        CData = 1,
        Empty = 2,
        Closed = 4,
        CanOverlap = 8
    }

    public enum HtmlNodeType
    {
        Document,
        Element,
        Comment,
        Text
    }

    public enum HtmlParseErrorCode
    {
        TagNotClosed,
        TagNotOpened,
        CharsetMismatch,
        EndTagNotRequired,
        EndTagInvalidHere
    }

    public interface IPermissionHelper
    {
        bool GetIsDnsAvailable();
        bool GetIsRegistryAvailable();
    }

    public enum MixedCodeDocumentFragmentType
    {
        Code,
        Text
    }
}
