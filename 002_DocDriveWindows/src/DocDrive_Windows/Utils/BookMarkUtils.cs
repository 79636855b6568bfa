/*
 * Turns a PDF's bookmark outline into a WinForms TreeNode table of contents, and toggles page
 * bookmarks stored in the local database. BuildTableContent walks the outline depth first through
 * TraversalBookMark and stores each target page index as text in the node's Name. SetBookmark
 * first works out which shelf the mark belongs to. Inside DataContextService.SafeCall it then
 * flips or creates a DbAllMarker row and saves it. Only when the row ends up active does it
 * publish analytics and log events through Program.EventAggregator.
 */
using DocDrive_Windows.Database;
using DocDrive_Windows.Model;
using DocDrive_Windows.Model.Constant;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.PubSubService;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;
using static DocDrive_Windows.Service.MasterServices;
using Evviria;
using Evviria.PDF;
using System;
using System.Linq;
using System.Windows.Forms;
using DocDrive_Windows.DocConfig;
using DateTime = System.DateTime;

namespace DocDrive_Windows.Utils
{
    public class BookMarkUtils
    {
        /// <summary>
        /// The private constructor means the class is used only through its static methods.
        /// </summary>
        private BookMarkUtils()
        {

        }

        public static TreeNode BuildTableContent(Document document)
        {
            // The root's Text is localized, while its Name is a fixed string that does not change
            // with the language.
            TreeNode tableContent = new TreeNode(TextResourceUtils.GetResourceByResourceName("TableContent"));
            tableContent.Name = "Table Content";
            if (document != null)
            {
                Bookmark rootBookmark = document.GetBookmarkRoot();
                // The tree is filled only when the library reports success for the outline lookup;
                // otherwise the caller gets the bare root node with no children.
                if (Library.GetLastError() == ErrorCode.Success && rootBookmark != null)
                {
                    if (rootBookmark != null)
                    {
                        TraversalBookMark(rootBookmark, tableContent, 0);
                    }
                }
            }
            return tableContent;
        }

        /// <summary>
        /// Adds each child of rootBookMark under node, recursing into the child before moving to
        /// its next sibling, so TreeNode order matches outline order. Each node's Name is the
        /// zero-based target page index as a string. It is empty when neither a destination nor a
        /// GotoAction gives a page.
        /// </summary>
        private static void TraversalBookMark(Bookmark rootBookMark, TreeNode node, int level)
        {
            if (rootBookMark != null)
            {
                Bookmark childBookMark = rootBookMark.GetFirstChild();
                TreeNode tn = null;
                string tagDestination = "";
                while (childBookMark != null)
                {
                    // Reset for each child so a page index from an earlier sibling never carries
                    // over.
                    tagDestination = "";
                    if (childBookMark.GetDestination() != null)
                    {
                        tagDestination = childBookMark.GetDestination().PageIndex + "";
                    }
                    else
                    {
                        // Without a direct destination, the first action whose data is a
                        // GotoAction supplies the page, and the loop stops there.
                        Evviria.PDF.Action action = null;
                        int actionCount = childBookMark.CountActions();
                        for (int i = 0; i < actionCount; i++)
                        {
                            action = childBookMark.GetAction(i);
                            // The check uses the exact runtime type, so only GotoAction itself
                            // matches.
                            if (action.actionData.GetType() == typeof(GotoAction))
                            {
                                tagDestination = ((GotoAction)action.actionData).destination.PageIndex + "";
                                break;
                            }
                        }
                    }

                    tn = new TreeNode(childBookMark.Title);
                    tn.Name = tagDestination;
                    node.Nodes.Add(tn);
                    TraversalBookMark(childBookMark, tn, level + 1);
                    childBookMark = childBookMark.GetNextSibling();
                }

            }
        }

        /// <summary>
        /// True when the outline root has at least one child; a null document gives false.
        /// </summary>
        public static bool HasTableContent(Document document)
        {
            return document != null && document.GetBookmarkRoot().GetFirstChild() != null;

        }


        /// <summary>
        /// Toggles a page mark for currPageIndex. An existing mark with the same shelf, file key
        /// and page flips between deleted and active; otherwise a new active mark is added. Either
        /// way Synced is set to 0, so the row counts as not yet synced.
        /// </summary>
        public static void SetBookmark(BookShelfResponse bookShelf
            , string shelfId
            , DocumentResponse document
            , int currPageIndex
            , string bookmarkName = ""
            , string pageLabel = "")
        {
            String sourceShelfId = shelfId;
            // For a user-type shelf, the mark is stored under the document's source shelf id when
            // it has one; other shelf types keep shelfId as given.
            if (bookShelf.shelves.FirstOrDefault<ShelfInfo>(a => a.id.ToString().Equals(shelfId)).shelf_type == ShelfInfo.USER_SHELF_TYPE)
            {
                if (document.source_shelf_id != null)
                {
                    sourceShelfId = document.source_shelf_id.ToString();
                }
            }

            DataContextService.SafeCall(() => {
                // ToList loads the whole marker table first, so the match on Shelf_id, File_key,
                // the pagemark type name and the zero-based page number runs in memory.
                DbAllMarker dbBookMarker = DBHelper.GetCurrentContext().DbAllMarkers.ToList<DbAllMarker>()
                    .FirstOrDefault<DbAllMarker>(m =>
                    m.Shelf_id == sourceShelfId &&
                    m.File_key == document.key &&
                    m.Mark_type == DocDrive_Windows.DocConfig.BookMarkType.pagemark.ToString() &&
                    m.Page_number == currPageIndex);
                if (dbBookMarker != null)
                {
                    dbBookMarker.Synced = 0;
                    // A deleted mark (1) becomes active (0) and an active one becomes deleted, so
                    // two calls for the same page restore the first state.
                    dbBookMarker.Deleted = dbBookMarker.Deleted == 1 ? 0 : 1;
                    // Marking the entry Modified makes SaveChanges write the toggled flags.
                    DBHelper.GetCurrentContext().Entry(dbBookMarker).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    dbBookMarker = new DbAllMarker();
                    dbBookMarker.Shelf_id = sourceShelfId;
                    dbBookMarker.File_key = document.key;
                    dbBookMarker.Mark_type = DocDrive_Windows.DocConfig.BookMarkType.pagemark.ToString();
                    dbBookMarker.Page_number = currPageIndex;
                    dbBookMarker.File_name = document.name;
                    // With no label given, the one-based page number is used; for example, index 4
                    // with an empty pageLabel stores "5".
                    dbBookMarker.Page_lable = pageLabel != "" ? pageLabel : (currPageIndex + 1) + "";
                    dbBookMarker.Text = "";
                    dbBookMarker.Deleted = 0;
                    dbBookMarker.Synced = 0;
                    DBHelper.GetCurrentContext().DbAllMarkers.Add(dbBookMarker);
                }
                // The save runs before any event is published, so events go out only after the
                // write has returned.
                DBHelper.GetCurrentContext().SaveChanges();

                // Events follow only when the mark is now active; removing a mark publishes
                // nothing.
                if (dbBookMarker.Deleted == 0)
                {
                    // A viewer-level bookmark event with no document detail, followed by a
                    // matching log record.
                    Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                    {
                        HitType = HitType.@event,
                        Action = GAEventAction.ADD_BOOKMARK,
                        Category = GAEventCategory.BOOKMARK_AT_VIEWER,
                        Label = GAEventLabel.NULL,
                        Value = null
                    });

                    //ADD LOG
                    Program.EventAggregator.PublishEvent(new SendLogData()
                    {
                        loginid = SessionManager.CurrentSession.LoginID,
                        managementid = DeviceInfoUtils.GetManagementID(),
                        org_code = SessionManager.CurrentSession.Org_Code,
                        contents_code = "",
                        created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),

                        log_type = GAEventCategory.EVENT,
                        event_type = GAEventCategory.BOOKMARK_AT_VIEWER,
                        Event = GAEventAction.ADD_BOOKMARK,
                        os_version = DocConfigValue.getOSVersion(),
                        app_version = DocConfigValue.getAppVersion(),
                        tenant_name = "",
                        mode = "",
                        stack_trace = "",
                        filter_name = "",
                        document_name = "",
                        page_label = "",
                        keyword = "",
                        label_title = "",
                        pageIndex = ""
                    });

                    // A second event names the document (file name without extension) and the
                    // one-based page. The log record after it carries the document name, that
                    // label and the zero-based index.
                    Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent()
                    {
                        HitType = HitType.@event,
                        Action = GAEventAction.ADD_BOOK_MARK_OF_DOCUMENT + System.IO.Path.GetFileNameWithoutExtension(document.name),
                        Category = GAEventCategory.BOOKMARK,
                        Label = "Page: " + (currPageIndex + 1),
                        Value = null
                    });

                    //ADD LOG
                    Program.EventAggregator.PublishEvent(new SendLogData()
                    {
                        loginid = SessionManager.CurrentSession.LoginID,
                        managementid = DeviceInfoUtils.GetManagementID(),
                        org_code = SessionManager.CurrentSession.Org_Code,
                        contents_code = "",
                        created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),

                        log_type = GAEventCategory.EVENT,
                        event_type = GAEventCategory.BOOKMARK,
                        Event = GAEventAction.ADD_BOOK_MARK_OF_DOCUMENT + System.IO.Path.GetFileNameWithoutExtension(document.name),
                        os_version = DocConfigValue.getOSVersion(),
                        app_version = DocConfigValue.getAppVersion(),
                        tenant_name = "",
                        mode = "",
                        stack_trace = "",
                        filter_name = "",
                        document_name = document.name,
                        page_label = "Page: " + (currPageIndex + 1),
                        keyword = "",
                        label_title = "",
                        pageIndex = currPageIndex + ""
                    });
                }
            });
        }

        public static void UpdateBookmark(BookShelfResponse bookShelf, string shelfId, DocumentResponse document, int currPageIndex, string bookmarkName = "")
        {
        }




    }
}
