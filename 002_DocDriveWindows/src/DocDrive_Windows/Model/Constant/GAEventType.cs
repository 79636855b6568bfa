/*
 * Holds the string constants the app uses for event action, category and label text, app IDs, and
 * local file and registry locations. Every field is public static and not readonly, so any code
 * can reassign one at run time. GAEventLabel is the only class with logic. Touching it for the
 * first time runs its static initializers in declaration order. That sends a WMI query for
 * OS_VERSION and calls DocConfigValue.getAppVersion for APP_VERSION, so both values are fixed for
 * the rest of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;


namespace DocDrive_Windows.Model.Constant
{
    /// <summary>
    /// DOCUMENT, ADD_BOOK_MARK_OF_DOCUMENT and OPEN_FILE end in ": ", and PAGE starts with " - ",
    /// so text joined to them needs no separator of its own.
    /// </summary>
    public class GAEventAction
    {
        public static string OPEN_APP = "OpenApp";
        public static string REFRESH = "Refresh";
        public static string SETTING_SHELF_MODE = "Setting Shelf Mode";
        public static string CRASH_OR_EXCEPTION = "CrashOrException";
        public static string TAP_BOOKSHELF = "Tap Bookshelf";
        public static string CHANGE_BOOKSHELF = "Change BookShelf";
        public static string HORIZONTAL_FLICK = "Horizontal Flick";
        public static string VERTICAL_FLICK = "Vertical Flick";
        public static string FLICK = "Flick";
        public static string PINCH = "Pinch (Zoom)";
        public static string ADD_MARKER = "AddMarker";
        public static string MODIFY_MARKER = "ModifyMarker";
        public static string VIEW_MARKER = "ViewMarker";
        public static string REMOVE_MARKER = "RemoveMarker";
        /// <summary>
        /// The trailing space is part of the value, so anything appended follows a space.
        /// </summary>
        public static string SELECTED_BUTTON = "Selected Button ";
        public static string SELECTED_BUTTON_IN_BOOKSHELF = "SelectButtonInBookShelf";
        public static string TAP_BUTTON_SHELF_FILTER = "Tap Button Shelf Filter";
        public static string CLICK_SETTINGS_ICON = "Click Settings Icon";
        public static string TAP_BUTTON_SETTINGS = "Tap Button Settings";
        public static string TAP_BUTTON_BOOKMARK = "Tap Button Bookmark";
        public static string TAP_BUTTON_ADD_BOOKMARK = "Tap Button Add Bookmark";
        public static string TAP_BUTTON_MESSAGES = "Tap Button Messages";
        public static string TAP_BUTTON_RESET = "Tap Button Reset";
        public static string TAP_BUTTON_EDIT = "Tap Button Edit";
        public static string TAP_BUTTON_DONE = "Tap Button Done";
        public static string TAP_BUTTON_SEARCH = "Tap Button Search";
        public static string TAP_BUTTON_CONTENT = "Tap Button Content";
        public static string ADD_BOOKMARK = "Add Bookmark";
        public static string TAP_BUTTON_SHAPE = "Tap Button Shape";
        public static string TAP_BUTTON_BACK = "Tap Button Back";
        public static string TAP_BUTTON_LIVE = "Tap Button Live";
        public static string SEARCH = "Search";
        public static string DICTIONARY = "Dictionary";
        public static string TAP_BUTTON_CONTENT_FILTER = "ContentFilter";
        public static string DOCUMENT = "Document: ";
        public static string ADD_BOOK_MARK_OF_DOCUMENT = "AddBookmarkOfDocument: ";
        /// <summary>
        /// NULL is the one-character string "-", not a null reference; GAEventCategory and
        /// GAEventLabel each define the same value.
        /// </summary>
        public static string NULL = "-";
        public static string OPEN_FILE = "OpenFile: ";
        public static string PAGE = " - Page: ";
        public static string TRANSIT = "Transit";
        public static string LONG_PRESS_BUTTON_BACK = "Long Press Button Back";
    }

    public class GAEventCategory
    {
        public static string OSVERSION_AND_APPVERSION = "OSVersion And AppVersion";
        public static string PULL_BOOK_SHELF = "Pull Book Shelf";
        public static string PULL = "Pull";
        public static string MODE_BOOK_SHELF = "Mode Book Shelf";
        public static string APP_CRASH = "App Crash";
        public static string TAP_AT_BOOKSHELF = "TapAtBookShelf";
        public static string CONTENT_FILTER = "ContentFilter";
        public static string CONTENT_FILTER_MODE = "Content Filter Mode";
        public static string CHANGE_BOOKSHELF = "ChangeBookShelf";
        public static string SCROLL_BOOKSHELF = "ScrollBookShelf";
        public static string FLICK_AT_VIEWER = "FlickAtViewer";
        public static string PINCH_AT_VIEWER = "PinchAtViewer";
        public static string USER_ACTION_WITH_MARKER = "UserActionWithMarker";
        public static string SELECTION_AT_MENU_SETTING = "SelectionAtMenuSettings";
        public static string SELECT_BUTTON_IN_BOOKSHELF = "SelectButtonInBookShelf";
        public static string SHOW_SETTINGS = "ShowSettings";
        public static string VIEWER_AND_DOCUMENT = "Viewer And Document";
        public static string KEYWORD = "Keyword";
        public static string CONTENT_ITEM = "Content Item";
        public static string BOOKMARK = "Bookmark";
        public static string TRANSIT = "Transit";
        public static string BOOKMARK_AT_VIEWER = "BookmarkAtViewer";
        public static string SELECT_BUTTON_IN_VIEWER = "SelectButtonInViewer";
        public static string DOWNLOAD_ONLY = "Download only";
        public static string NULL = "-";
        /// <summary>
        /// These three values are lowercase, unlike the other category strings.
        /// </summary>
        public static string EVENT = "event";
        public static string SCREENVIEW = "screenview";
        public static string PAGEVIEW = "";
        public static string EXCEPTION = "exception";
    }

    public class GAEventLabel
    {
        /// <summary>
        /// Asks WMI for Win32_OperatingSystem captions and returns the first one as a string. It
        /// returns "Unknown" when there is no result, when the caption is null, or when any
        /// exception is thrown, so callers always get a non-null string.
        /// </summary>
        public static string GetOSName()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                using (var results = searcher.Get())
                {
                    object name = null;
                    bool first = true;
                    // The loop does not stop after the first match, so every returned
                    // ManagementObject is disposed by its using block.
                    foreach (ManagementObject x in results)
                    {
                        using (x)
                        {
                            if (first)
                            {
                                name = x.GetPropertyValue("Caption");
                                first = false;
                            }
                        }
                    }
                    return name != null ? name.ToString() : "Unknown";
                }
            }
            catch (Exception)
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Formats local time as two-digit day, month, four-digit year and 24-hour time. In a .NET
        /// custom format "/" and ":" are replaced by the current culture's separators, so the
        /// output varies with culture.
        /// </summary>
        public static string GetCurrentTime()
        {
            return System.DateTime.Now.ToString(DATETIME_FORMAT);
        }

        public static string NULL = "-";
        public static string COVERS = "Covers";
        public static string LIST = "List";
        public static string TILE = "Tile";
        /// <summary>
        /// Evaluated once, during type initialization, so the WMI query cost is paid the first time
        /// any GAEventLabel member is used.
        /// </summary>
        public static string OS_VERSION = GetOSName();
        /// <summary>
        /// The version text gets a literal "w" appended directly after it, with no space.
        /// </summary>
        public static string APP_VERSION = "App Version: " + DocConfig.DocConfigValue.getAppVersion() + "w";
        public static string LOCATION = "Location: ";
        public static string DATETIME_FORMAT = "dd/MM/yyyy HH:mm:ss";
    }

    public class AppID
    {
        public static string DOC_DRIVE_STANDARD_APP_ID = "docdrive";
        public static string ITEXVIEWER_APP_ID = "tallanex";
        public static string EZALVOZO_APP_ID = "zalvozo";
        public static string ETEXT_SERVICE_APP_ID = "dalratia";
        public static string TORSARO_APP_ID = "torsaro";
        public static string TALTAVIK_APP_ID = "cyrarel";
    }

    /// <summary>
    /// BOOK_DIR and BOOK_DIR_THUMB both sit under the user's roaming ApplicationData folder and end
    /// with a backslash, so a file name can be appended directly. For example, BOOK_DIR + ZIP_FILE
    /// yields ...\torsaro\data\001.zip.
    /// </summary>
    public class CommonConst
    {
        /// <summary>
        /// The folder name is written as a literal here, although it has the same value as
        /// AppID.TORSARO_APP_ID.
        /// </summary>
        public static string BOOK_DIR = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\"
            + "torsaro" + "\\data\\";
        public static string BOOK_DIR_THUMB = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\"
            + "torsaro" + "\\data\\thumb\\";
        public static string ZIP_FILE = "001.zip";
        /// <summary>
        /// REGISTRY_PATH and REGISTRY_KEYCHAIN are subkey paths with no hive prefix, each paired
        /// with the value name declared on the line after it.
        /// </summary>
        public static string REGISTRY_PATH = @"SOFTWARE\TORSARO\UDID";
        public static string UUID_KEY_REGISTRY = "UUID";
        public static string REGISTRY_KEYCHAIN = @"SOFTWARE\TORSARO\KEYCHAIN";
        public static string KEYCHAIN_KEY_REGISTRY = "KEYCHAIN";
        public static string RESOURCE_PATH = "DocDrive_Windows.Resources.Res";
    }
}
