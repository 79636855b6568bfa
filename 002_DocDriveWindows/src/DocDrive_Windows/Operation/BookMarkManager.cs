/*
 * Adds a marker row received from the server to the current database context. The add runs through
 * the data-context service's SafeCall wrapper, and no SaveChanges call is made here.
 */
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Database;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.Operation {
    class BookMarkManager {
        public static void InsertBookMarkFromServer(DbAllMarker dbAllMarker) {
            MasterServices.DataContextService.SafeCall(() => {
                return DBHelper.GetCurrentContext().DbAllMarkers.Add(dbAllMarker);
            });
        }
    }
}
