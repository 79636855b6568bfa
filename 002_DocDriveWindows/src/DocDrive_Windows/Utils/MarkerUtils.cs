using DocDrive_Windows.Database;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.WebAPI;
using DocDrive_Windows.WebAPI.WebResponse;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DocDrive_Windows.Utils
{
    class MarkerUtils
    {
        public static Image GetImageMarker(String nameImage)
        {
            Image result = null;
            switch (nameImage)
            {
                case "Black":
                    result = Properties.Resources.bm_black;
                    break;
                case "Green":
                    result = Properties.Resources.bm_green;
                    break;
                case "Blue":
                    result = Properties.Resources.bm_blue;
                    break;
                case "Red":
                    result = Properties.Resources.bm_red;
                    break;
                default:

                    break;
            }
            return result;
        }

        public static List<ValMarker> GetListMarkerInDB(string currentShelfId, string documentKey, int currentPage = -1)
        {
            var listMarkers = new List<ValMarker>();
            List<DbAllMarker> dbAllMarker = new List<DbAllMarker>();
            Service.MasterServices.DataContextService.SafeCall(
    () =>
            {
                dbAllMarker = DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where
               (m => (m.Shelf_id == currentShelfId) && (m.File_key == documentKey) && (m.Mark_type == DocConfig.BookMarkType.marker.ToString()) && (m.Page_number == currentPage) && (m.Deleted == 0 ? true : false)).ToList();
            if (currentPage == -1)
            {
                dbAllMarker = DBHelper.GetCurrentContext().DbAllMarkers.ToList().Where
               (m => (m.Shelf_id == currentShelfId) && (m.File_key == documentKey) && (m.Mark_type == DocConfig.BookMarkType.marker.ToString()) && (m.Page_number != null) && (m.Deleted == 0 ? true : false)).ToList();
            }
            if (dbAllMarker.Any())
            {
                foreach (var eachMarker in dbAllMarker)
                {
                    ValMarker marker = new ValMarker();
                    try
                    {
                        marker.key = eachMarker.Key_path;
                        marker.color = eachMarker.Color_type.Value;
                        marker.point = eachMarker.point;
                        marker.range = eachMarker.range;
                        marker.page = eachMarker.Page_number.Value;
                        marker.@string = eachMarker.atstring;
                        listMarkers.Add(marker);
                    }
                    catch (Exception e) { Console.WriteLine(e); };
                }
            }
            });
            return listMarkers;
        }
        public static void InsertMarkerToDB(Model.WebResponse.DocumentResponse _documentResponse, string shelfId, ValMarker newMarker)
        {
            DbAllMarker oAllMarker = new DbAllMarker
            {
                File_key = _documentResponse.key,
                File_name = _documentResponse.name,
                Shelf_id = shelfId,
                Deleted = 0,
                Synced = 0,
                Mark_type = DocConfig.BookMarkType.marker.ToString(),
                Page_number = newMarker.page,
                Page_lable = newMarker.pageLabel,
                Key_path = newMarker.key,
                point = newMarker.point,
                range = newMarker.range,
                Color_type = newMarker.color,
                text_base64 = newMarker.text_base64,
                atstring = newMarker.@string
            };
            Service.MasterServices.DataContextService.SafeCall(
                     () =>
                     {

                         DBHelper.GetCurrentContext().DbAllMarkers.Add(oAllMarker);
                         DBHelper.GetCurrentContext().SaveChanges();
                     }
            );
        }
    }
}
