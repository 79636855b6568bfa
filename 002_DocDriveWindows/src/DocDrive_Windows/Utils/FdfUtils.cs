using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.WebAPI.WebResponse;
using System.Collections.Generic;
using System.Linq;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// The FDF annotation data of a document, kept in DbAllMarkers as one "fdf" row per shelf and document
    /// (Key_path = the .fdf file name, atstring = the FDF file in base64).
    /// </summary>
    public class FdfUtils
    {
        public static List<ValMarker> GetListFdfInDB(string shelfId, string documentKey)
        {
            var listFdf = new List<ValMarker>();
            Service.MasterServices.DataContextService.SafeCall(() =>
            {
                List<DbAllMarker> fdfRows = DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                    .Where(m => m.Shelf_id == shelfId && m.File_key == documentKey &&
                                m.Mark_type == BookMarkType.fdf.ToString() && m.Deleted != 1)
                    .OrderBy(m => m.ID).ToList();
                foreach (var fdf in fdfRows)
                {
                    listFdf.Add(new ValMarker
                    {
                        key = fdf.Key_path,
                        @string = fdf.atstring,
                        text_base64 = fdf.text_base64 ?? 1
                    });
                }
            });
            return listFdf;
        }

        public static void InsertFDFToDB(DocumentResponse documentResponse, string fileName, ValMarker fdfMarker)
        {
            string shelfId = documentResponse.ShelfId;
            Service.MasterServices.DataContextService.SafeCall(() =>
            {
                DbAllMarker fdf = DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                    .LastOrDefault(m => m.Shelf_id == shelfId && m.File_key == documentResponse.key &&
                                        m.Mark_type == BookMarkType.fdf.ToString());
                if (fdf == null)
                {
                    fdf = new DbAllMarker
                    {
                        Shelf_id = shelfId,
                        File_key = documentResponse.key,
                        File_name = documentResponse.name,
                        Mark_type = BookMarkType.fdf.ToString()
                    };
                    DBHelper.GetCurrentContext().DbAllMarkers.Add(fdf);
                }
                else if (fdf.Deleted == 0 && fdf.atstring == fdfMarker.@string && fdf.Key_path == fdfMarker.key)
                {
                    return;
                }
                fdf.Key_path = fdfMarker.key;
                fdf.atstring = fdfMarker.@string;
                fdf.text_base64 = fdfMarker.text_base64;
                fdf.Deleted = 0;
                fdf.Synced = 0;
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }

        public static void RemoveMarkerFromDB(DocumentResponse documentResponse, string shelfId)
        {
            Service.MasterServices.DataContextService.SafeCall(() =>
            {
                List<DbAllMarker> markers = DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                    .Where(m => m.Shelf_id == shelfId && m.File_key == documentResponse.key &&
                                m.Mark_type == BookMarkType.marker.ToString()).ToList();
                if (markers.Count == 0)
                {
                    return;
                }
                DBHelper.GetCurrentContext().DbAllMarkers.RemoveRange(markers);
                DBHelper.GetCurrentContext().SaveChanges();
            });
        }
    }
}
