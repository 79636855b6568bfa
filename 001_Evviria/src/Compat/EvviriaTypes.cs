// Evviria's enums, interfaces and delegates that the library's classes and the program name.
// Numbers that cross into the engine are listed at the top of NativeStructs.cs.
using System;
using System.Collections.Generic;

namespace Evviria
{
    /// <summary>Last error of an Evviria call (Library.GetLastError). Engine return codes map onto it.</summary>
    public enum ErrorCode
    {
        Success = 0,
        e_ErrSuccess = 0,
        Error = -1,
        InvaildHandle = -2,
        LicenseInvalid = -10,
        LicenseExpired = -24,
        InputLicIsEmpty = -25,
    }

    public delegate bool NeedPauseNowDelegate(object clientData);

    public delegate int StartCalcDigestDelegate(object clientData, System.IO.Stream file, List<uint> byteRange, object signature);
    public delegate int ContinueCalcDigestDelegate(object clientData, Pause pause);
    public delegate byte[] FinishCalcDigestDelegate(object clientData);
    public delegate byte[] SignDelegate(object clientData, byte[] digest, string certPath, string certPassword, uint digestAlgorithm);
    public delegate int VerifyDelegate(object clientData, byte[] digest, byte[] signedData);
}

namespace Evviria.Common
{
    public static class Constants
    {
        public enum e_ErrCodeNo
        {
            e_ErrSuccess = 0,
        }
    }
}

namespace Evviria.PDF
{
    /// <summary>Destination zoom modes (PDF XYZ, Fit, FitH, FitV, FitR, FitB, FitBH, FitBV).</summary>
    public enum ZoomMode
    {
        Custom = 1,
        FitPage = 2,
        FitWidth = 3,
        FitHeight = 4,
        FitRect = 5,
        FitContent = 6,
        FitVisibleWidth = 7,
        FitBound = 8,
    }

    public enum ActionType
    {
        Unsupported = 0,
        Goto = 1,
        RemoteGoto = 2,
        EmbeddedGoto = 3,
        Launch = 4,
        URI = 5,
        Hide = 6,
        Named = 7,
        SubmitForm = 8,
        ResetForm = 9,
        ImportData = 10,
        Javascript = 11,
    }

    [Flags]
    public enum SubmitFormFlags
    {
        None = 0,
        Exclude = 1,
        IncludeNoValueFields = 2,
        ExportFormat = 4,
        GetMethod = 8,
        SubmitCoordinates = 16,
        XFDF = 32,
        IncludeAppendSaves = 64,
        IncludeAnnotations = 128,
        SubmitPDF = 256,
    }

    namespace Actions { internal static class NamespaceAnchor { } }
    namespace Annots { internal static class NamespaceAnchor { } }
    namespace Internal.Actions { internal static class NamespaceAnchor { } }
}

namespace Evviria.PDF.Annotations
{
    /// <summary>Annotation types; Module1.Util_Transform2GSDK_AnnotType gives the engine's name of each.</summary>
    public enum AnnotType
    {
        Unknown = 0,
        Text,
        FreeText,
        Line,
        Square,
        Circle,
        Highlight,
        Underline,
        StrikeOut,
        Stamp,
        Ink,
        Popup,
        Link,
        Polygon,
        PolyLine,
        Squiggly,
        Caret,
        FileAttachment,
        Widget,
        Watermark,
        PSInk,
        Sound,
        Movie,
        Screen,
        PrinterMark,
        TrapNet,
        ThreeD,
        Note = Text,
        e_TypeHighlight = Highlight,
    }

    /// <summary>Review states: 1..7 are valid (Module1 checks the range), Undefined is what an unknown state reads as.</summary>
    public enum State
    {
        Undefined = 0,
        Marked = 1,
        Unmarked = 2,
        Accepted = 3,
        Rejected = 4,
        Cancelled = 5,
        Completed = 6,
        None = 7,
    }

    /// <summary>Link highlighting mode (PDF /H: N, I, O, P; Toggle is refused by Link.SetHighlightingMode).</summary>
    public enum HighlightingMode
    {
        None = 0,
        Invert = 1,
        Outline = 2,
        Push = 3,
        Toggle = 4,
    }

    public enum ActionTrigger
    {
        MouseUp = 0,
    }

    public enum BorderStyle
    {
        Solid = 0,
        Dash = 1,
        Underline = 2,
        Beveled = 3,
        Inset = 4,
        Cloud = 5,
    }

    /// <summary>Any annotation: the engine handle.</summary>
    public interface IAnnot
    {
        Int64 pointer { get; set; }
    }

    public interface IMarkup : IAnnot
    {
    }

    public interface ITextMarkup : IMarkup
    {
    }

    public delegate void ReleaseDelegate(object clientData);
    public delegate IconProviderInfo GetIconProviderInfoDelegate(object clientData);
    public delegate bool HasIconDelegate(object clientData, AnnotType annotType, string iconName);
    public delegate bool CanChangeColorDelegate(object clientData, AnnotType annotType, string iconName);
    public delegate PDFPath GetIconDelegate(object clientData, AnnotType annotType, string iconName, uint color);
    public delegate ShadingColor SetShadingColorDelegate(object clientData, AnnotType annotType, string iconName, uint referenceColor, int shadingIndex);
    public delegate PointF GetDisplaySizeDelegate(object clientData, AnnotType annotType, string iconName);
}
