/*
 * Resolves a click on a PDF page into navigation by finding a link annotation at the point and
 * walking its mouse-up actions. A go-to action is returned for the caller to perform, after the
 * current page is recorded in history. An http or https URI is opened in an external process. Any
 * other URI is parsed by the URI scheme manager and passed to the bookshelf form. The history,
 * bookshelf and scheme handling all come from the shared MasterServices instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Evviria.PDF;
using Evviria.PDF.Annotations;
using DocDrive_Windows.Service;
using DocDrive_Windows.UI.Main.Bookshelf;
using DocDrive_Windows.Model.Constant;
using System.Linq;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;

namespace DocDrive_Windows.Operation {
    public class AnnotationManager {

        /// <summary>
        /// Get Goto Action from link click
        /// </summary>
        public GotoAction GetLinkAnnotationAction(Page page, Evviria.PointF point, URLRet curentPageURL = null) {
            if (page == null) return null;

            // Both Link and Square annotations are counted and hit-tested, but the hit is cast
            // with 'as Link', so a hit that is not a Link becomes null and the method returns
            // null.
            List<AnnotType> RenderingAnnotType = new List<AnnotType>();
            RenderingAnnotType.Add(AnnotType.Link);
            RenderingAnnotType.Add(AnnotType.Square);

            if (page.CountAnnots(RenderingAnnotType) > 0) {
                var annot = page.GetAnnotAtPos(RenderingAnnotType, point, 10f) as Link;

                if (annot == null) {
                    return null;
                }

                // Only the first action that is a GotoAction or a URIAction decides the result.
                // Actions of any other kind are skipped, and the URI branch returns right away, so
                // later actions are never examined.
                for (int i = 0; i < annot.CountActions(ActionTrigger.MouseUp); i++) {
                    Evviria.PDF.Action action = annot.GetAction(ActionTrigger.MouseUp, i);
                    var gotoAction = action.actionData as GotoAction;
                    if (gotoAction != null) {

                        // A null curentPageURL is accepted because SavePageToHistoryList ignores a
                        // null page.
                        MasterServices.HistoryManager.SavePageToHistoryList(curentPageURL);

                        return gotoAction;
                    } else if (action.actionData is URIAction) {

                        URIAction uriAction = (URIAction)action.actionData;

                        if (uriAction.Url.ToUpper().StartsWith("HTTP://") || uriAction.Url.ToUpper().StartsWith("HTTPS://")) {
                            System.Diagnostics.Process.Start(uriAction.Url);
                        } else {

                            BookshelfManager manager = MasterServices.BookshelfManager;

                            // If no bookshelf response has been loaded yet, the in-app URI is
                            // dropped.
                            if (manager.BookShelfResponse != null) {

                                frmBookShelfUI bookShelfUI = (frmBookShelfUI)FormFactory.GetBookShelfForm(manager.BookShelfResponse);

                                var queryObject = MasterServices.UriSchemeManager.Dequeue(uriAction.Url);
                                // The link is abandoned if Dequeue returns null or if
                                // DocConfigValue.isTargetScheme rejects the scheme.
                                if (queryObject == null) return null;
                                if (!DocConfigValue.isTargetScheme(queryObject.scheme)) return null;
 
                                // History is recorded only when ShowViewerByURL reports true.
                                if (bookShelfUI.ShowViewerByURL(queryObject)) {

                                    MasterServices.HistoryManager.SavePageToHistoryList(curentPageURL);
                                }
                            }
                        }

                        // Every URI outcome returns null, so the caller navigates only for a
                        // GotoAction.
                        return null;
                    }
                }
            }


            return null;
        }
    }
}
