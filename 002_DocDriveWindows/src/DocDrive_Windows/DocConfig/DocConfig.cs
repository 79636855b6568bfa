/*
 * Shared enumerations for build targets, product tiers, mouse and shape-resize modes, downloader
 * states, page layout options and document filters; a few members are aliases of others.
 */
namespace DocDrive_Windows.DocConfig
{

    public enum Target
    {
        Main,
        eTextService,
        Zalvozo,
        TorsaRo,
        Taltavik,
        MeeBook
    }

    public enum Product
    {
        Staging,
        Production,
        Beta
    }

    public enum MOUSE_MODE
    {
        MM_NONE,
        MM_DRAWING,
        MM_OBJ_SELECTED
    }

    public enum ModeDisplay
    {
        Covers,
        Lists,
        Tiles
    }

    public enum ShapeType
    {
        Rect,
        Circle,
        Line,
        Arrow,
        DualArrow,
        /// <summary>
        /// FreeHand is pinned to 6, so 5 is left unused after DualArrow (4).
        /// </summary>
        FreeHand = 6
    }

    public enum RESIZE_SHAPE
    {
        NONE,
        TOPLEFT,
        TOPCENTER,
        TOPRIGHT,
        LEFT,
        RIGHT,
        BOTTOMLEFT,
        BOTTOMCENTER,
        BOTTOMRIGHT,
        /// <summary>
        /// MOVE is 99, apart from the handles 1 through 8; UNKNOW and NORMAL alias NONE, so all
        /// three equal 0 and compare equal.
        /// </summary>
        MOVE = 99,
        UNKNOW = NONE,
        NORMAL = NONE
    }

    public enum RESIZE_BORDER
    {
        RB_NONE,
        RB_TOP,
        RB_RIGHT,
        RB_BOTTOM,
        RB_LEFT
    }

    /// <summary>
    /// Backed by byte, so each state fits in one byte.
    /// </summary>
    public enum DownloaderState : byte
    {
        Prepared,
        Working,
        Pausing,
        Ended,
        Canceled,
        Building,
        Error,
        Expired,
        Dowload,
        Deleting,
        Abort,
        Deleted,
        Resume,
        Retry
    }

    public enum StateMarker
    {
        None=0,Sticked,Unstick,Save
    }

    public enum HitType {
        /// <summary>
        /// The @ prefix lets the keyword event serve as a member name.
        /// </summary>
        @event, pageview, exception, screenview
    }

    public enum PageMode
    {
        None = 0,
        Single = 1,
        Double = 2,
    }

    public enum PageModeCover
    {
        Cover = 1,
        NoCover = 0
    }

    public enum PageModeR2L
    {
        LeftToRight = 0,
        RightToLeft = 1,
        /// <summary>
        /// L2R is an alias of LeftToRight; both are 0.
        /// </summary>
        L2R = LeftToRight
    }

    public enum PageThumbnailLayout
    {
        Grib = 0,
        Vertical = 1,
        Horizontal = 2
    }

    public enum FilterDoc
    {
        All = 0,
        Document = 1,
        Movie =2
    }
}
