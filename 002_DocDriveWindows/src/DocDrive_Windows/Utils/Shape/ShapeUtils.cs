/*
 * Static helpers for shape annotations drawn over document pages. Shapes are stored as rows in the
 * local DbAllMarkers table, with Mark_type set to the shape bookmark type, and are loaded into
 * ValShape objects for drawing. Geometry travels as invariant-culture text: a rectangle is
 * "x,y,w,h", a point is "x,y", and freehand strokes are "x1,y1,x2,y2..." groups joined by '|'.
 * When shapes are deselected, the control tree is walked and each shape is compared with its
 * stored copy. A changed or new shape is upserted, and an empty freehand is soft-deleted, with
 * Synced reset to 0 and the viewer form asked to sync. The remaining methods build pens, brushes
 * and fonts, hit-test the mouse, and scale points and sizes by zoom.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.Database;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Factory;
using DocDrive_Windows.Model.WebResponse;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Download;
using DocDrive_Windows.WebAPI.WebResponse;

namespace DocDrive_Windows.Utils.Shape
{
    /// <summary>
    /// Holds no state of its own; every member is static and reads or writes the shared database
    /// context, the DownloadAll singleton or the controls passed in.
    /// </summary>
    internal class ShapeUtils
    {
        /// <summary>
        /// Returns the live shape markers for one shelf, file and page as ValShape objects. It
        /// returns an empty list when none match. Color_type, Page_number, pattern and text_base64
        /// are read with .Value, so a matching row with any of these null throws
        /// InvalidOperationException.
        /// </summary>
        public static List<ValShape> GetListShapeInDB(string currentShelfId, string documentKey, int currentPage)
        {
            var poststickList = new List<ValShape>();
            // All marker rows are materialised by the first ToList, then filtered in memory on
            // shelf, file key, shape type, page and Deleted == 0.
            var shapeInDBs = DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                .ToList().Where(m =>
                    m.Shelf_id == currentShelfId && m.File_key == documentKey &&
                    m.Mark_type == BookMarkType.shape.ToString() && m.Page_number == currentPage &&
                    m.Deleted == 0).ToList());
            if (shapeInDBs.Count > 0)
            {
                foreach (var shapeInDB in shapeInDBs)
                {
                    var valShape = new ValShape();
                    valShape.color = shapeInDB.Color_type.Value;
                    valShape.page = shapeInDB.Page_number.Value;
                    valShape.pattern = shapeInDB.pattern.Value;
                    valShape.pnt1 = shapeInDB.pnt1;
                    valShape.pnt2 = shapeInDB.pnt2;
                    valShape.points = shapeInDB.points;
                    valShape.rect = shapeInDB.rect;
                    valShape.text = shapeInDB.Text;
                    valShape.text_base64 = shapeInDB.text_base64.Value;
                    valShape.key = shapeInDB.Key_path;
                    // Missing bold or italic flags read as false, and a missing font size reads as
                    // 12.
                    valShape.font_bold = shapeInDB.font_bold.HasValue && shapeInDB.font_bold.Value;
                    valShape.font_italic = shapeInDB.font_italic.HasValue && shapeInDB.font_italic.Value;
                    valShape.font_size = !shapeInDB.font_size.HasValue ? 12 : shapeInDB.font_size.Value;
                    poststickList.Add(valShape);
                }
            }

            return poststickList;
        }

        /// <summary>
        /// Inserts or updates the marker row whose Key_path equals valShape.key, copies every
        /// drawable field onto it and saves. The shelf a new row is filed under can differ from
        /// shelfId (see below).
        /// </summary>
        public static void UpdateShapeToDb(DocumentResponse _documentResponse, string shelfId, ValShape valShape)
        {
            var sourceShelfId = shelfId;

            // The shelf must be present in DownloadAll's shelf list, otherwise FirstOrDefault
            // yields null and reading shelf_type throws. For a user-type shelf with a
            // source_shelf_id on the document, new rows are filed under that source shelf.
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(shelfId)).shelf_type ==
                ShelfInfo.USER_SHELF_TYPE)
            {
                if (_documentResponse.source_shelf_id != null) sourceShelfId = _documentResponse.source_shelf_id.ToString();
            }

            try
            {
                DataContextService.SafeCall(() =>
                {
                    var checkHaveShape =
                        DBHelper.GetCurrentContext().DbAllMarkers.FirstOrDefault(a => a.Key_path.Equals(valShape.key));
                    // Shelf, file name, file key, mark type and key are written only when the row
                    // is created; an existing row keeps the values it already had for these.
                    if (checkHaveShape == null)
                    {
                        checkHaveShape = new DbAllMarker();
                        checkHaveShape.Shelf_id = sourceShelfId;
                        checkHaveShape.File_name = _documentResponse.name;
                        checkHaveShape.Deleted = 0;
                        checkHaveShape.File_key = _documentResponse.key;
                        checkHaveShape.Mark_type = BookMarkType.shape.ToString();
                        checkHaveShape.Key_path = valShape.key;
                        checkHaveShape.Page_number = valShape.page;
                        checkHaveShape.Page_lable = valShape.pageLabel;

                        DBHelper.GetCurrentContext().DbAllMarkers.Add(checkHaveShape);
                    }

                    checkHaveShape.Page_number = valShape.page;
                    // On creation the label is copied even if null; here a null label never
                    // overwrites one already stored.
                    if (valShape.pageLabel != null) checkHaveShape.Page_lable = valShape.pageLabel;
                    checkHaveShape.rect = valShape.rect;
                    checkHaveShape.Text = valShape.text;
                    checkHaveShape.text_base64 = valShape.text_base64;
                    checkHaveShape.pnt1 = valShape.pnt1;
                    checkHaveShape.pnt2 = valShape.pnt2;
                    checkHaveShape.pattern = valShape.pattern;
                    checkHaveShape.Color_type = valShape.color;
                    checkHaveShape.points = valShape.points;
                    checkHaveShape.font_bold = valShape.font_bold;
                    checkHaveShape.font_italic = valShape.font_italic;
                    checkHaveShape.font_size = valShape.font_size;
                    // Setting Synced to 0 on every save marks the row as changed locally, whether
                    // it was inserted or updated.
                    checkHaveShape.Synced = 0;

                    DBHelper.GetCurrentContext().SaveChanges();
                });
            }
            catch (Exception ex)
            {
                // Any exception is only printed, so a caller cannot tell that the save failed.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Looks up a marker by key alone, without filtering on Deleted or Mark_type, so a
        /// soft-deleted row is still returned. It returns null for a null key or no match, and the
        /// same nullable fields as GetListShapeInDB must be set. Unlike the list loader, it also
        /// copies the page label.
        /// </summary>
        internal static ValShape GetShapeByKey(string key)
        {
            if (key == null) return null;

            var shapeInDB = DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                .FirstOrDefault(a => a.Key_path.Equals(key)));

            if (shapeInDB == null) return null;
            var valShape = new ValShape();
            valShape.color = shapeInDB.Color_type.Value;
            valShape.page = shapeInDB.Page_number.Value;
            valShape.pageLabel = shapeInDB.Page_lable;
            valShape.pattern = shapeInDB.pattern.Value;
            valShape.pnt1 = shapeInDB.pnt1;
            valShape.pnt2 = shapeInDB.pnt2;
            valShape.points = shapeInDB.points;
            valShape.rect = shapeInDB.rect;
            valShape.text = shapeInDB.Text;
            valShape.text_base64 = shapeInDB.text_base64.Value;
            valShape.key = shapeInDB.Key_path;
            valShape.font_bold = shapeInDB.font_bold.HasValue && shapeInDB.font_bold.Value;
            valShape.font_italic = shapeInDB.font_italic.HasValue && shapeInDB.font_italic.Value;
            valShape.font_size = !shapeInDB.font_size.HasValue ? 12 : shapeInDB.font_size.Value;
            return valShape;
        }

        internal static bool RemoveShape(DocumentResponse _documentResponse, string shelfId,
                                           ValShape deleteShape)
        {
            var sourceShelfId = shelfId;

            // As in UpdateShapeToDb, shelfId has to match a loaded shelf or this line throws.
            if (DownloadAll.Instance.bookShelf.shelves.FirstOrDefault(a => a.id.ToString().Equals(shelfId)).shelf_type ==
                ShelfInfo.USER_SHELF_TYPE)
            {
                if (_documentResponse.source_shelf_id != null) sourceShelfId = _documentResponse.source_shelf_id.ToString();
            }

            // The row is found by key only; shelf and file play no part in which row is removed.
            var dbAllMarkerModel = DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers
                .FirstOrDefault(m => m.Key_path == deleteShape.key));
            if (dbAllMarkerModel == null) return false;
            // A soft delete: the row stays in the table flagged Deleted = 1 and unsynced, and the
            // method returns true. It returns false when no row has the key.
            dbAllMarkerModel.Deleted = 1;
            dbAllMarkerModel.Synced = 0;

            DataContextService.SafeCall(() => DBHelper.GetCurrentContext().SaveChanges());
            return true;
        }


        /// <summary>
        /// Parses "x,y" with the invariant culture, so the decimal mark is always '.' and cannot
        /// clash with the comma separator. For example, "12.5,40" gives (12.5, 40). Fields past the
        /// second are ignored, and fewer than two throw IndexOutOfRangeException.
        /// </summary>
        public static PointF ConvertStringToPointF(string strPoint)
        {
            var splitListPoints = strPoint.Split(',');
            return new PointF(float.Parse(splitListPoints[0], CultureInfo.InvariantCulture),
                float.Parse(splitListPoints[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Parses the "x,y,w,h" form that ConvertRectFtoString writes, e.g. "10,20,30,40" gives X
        /// 10, Y 20, Width 30, Height 40. It needs at least four fields.
        /// </summary>
        public static RectangleF ConvertStringToRectF(string strRect)
        {
            var splitListPoints = strRect.Split(',');
            return new RectangleF(float.Parse(splitListPoints[0], CultureInfo.InvariantCulture),
                float.Parse(splitListPoints[1], CultureInfo.InvariantCulture),
                float.Parse(splitListPoints[2], CultureInfo.InvariantCulture),
                float.Parse(splitListPoints[3], CultureInfo.InvariantCulture)
            );
        }

        public static string ConvertRectFtoString(RectangleF rectangleF)
        {
            return rectangleF.X.ToString(CultureInfo.InvariantCulture) + "," +
                                   rectangleF.Y.ToString(CultureInfo.InvariantCulture) + "," +
                                   rectangleF.Width.ToString(CultureInfo.InvariantCulture) + "," +
                                   rectangleF.Height.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a pen in one of the four ColorType colours at alpha 191 (about 75% opacity), with
        /// width penWidth * zoom, e.g. 3 * 1.5 = 4.5. Any other colour value leaves myPen null, and
        /// setting Width then throws NullReferenceException. The caller owns and disposes the pen.
        /// </summary>
        public static Pen GetPenOfShape(int intColor, int penWidth = 3, float zoom = 1)
        {
            var _ColorType = (ColorType)intColor;
            Pen myPen = null;
            switch (_ColorType)
            {
                case ColorType.Black:
                    myPen = new Pen(Color.FromArgb(191, Color.Black));
                    break;
                case ColorType.Red:
                    myPen = new Pen(Color.FromArgb(191, Color.Red));
                    break;
                case ColorType.Blue:
                    myPen = new Pen(Color.FromArgb(191, Color.Blue));
                    break;
                case ColorType.Green:
                    myPen = new Pen(Color.FromArgb(191, Color.Green));
                    break;
            }

            myPen.Width = penWidth * zoom;
            return myPen;
        }

        /// <summary>
        /// The same four colours at alpha 191 as solid brushes. Any other value returns null. The
        /// caller disposes the brush.
        /// </summary>
        public static Brush GetBrushOfShape(int intColor)
        {
            var _ColorType = (ColorType)intColor;

            Brush myBrushShape = null;
            switch (_ColorType)
            {
                case ColorType.Black:
                    myBrushShape = new SolidBrush(Color.FromArgb(191, Color.Black));
                    break;
                case ColorType.Red:
                    myBrushShape = new SolidBrush(Color.FromArgb(191, Color.Red));
                    break;
                case ColorType.Blue:
                    myBrushShape = new SolidBrush(Color.FromArgb(191, Color.Blue));
                    break;
                case ColorType.Green:
                    myBrushShape = new SolidBrush(Color.FromArgb(191, Color.Green));
                    break;
            }

            return myBrushShape;
        }

        /// <summary>
        /// Splits a freehand points string into one string per stroke on '|'. Null input gives
        /// null.
        /// </summary>
        public static string[] GetListLine(string strListPoint)
        {
            if (strListPoint == null) return null;
            return strListPoint.Split('|');
        }

        /// <summary>
        ///     Get ListPointF from string listPoint
        /// </summary>
        /// <param name="strPoints">
        ///     String has form:
        ///     x1,y1,x2,y2,......,xn,yn
        /// </param>
        /// <returns></returns>
        public static List<PointF> GetListPointF(string strPoints)
        {
            // Consumes the fields two at a time, e.g. "1,2,3,4" gives (1,2) and (3,4). An odd
            // field count throws IndexOutOfRangeException on the last i + 1.
            if (strPoints == null || strPoints == "") return null;
            var listpoins = new List<PointF>();
            var splitListPoints = strPoints.Split(',');
            var listPonitF = new List<PointF>();
            for (var i = 0; i < splitListPoints.Count(); i += 2)
            {
                var myPointF = new PointF(float.Parse(splitListPoints[i], CultureInfo.InvariantCulture),
                    float.Parse(splitListPoints[i + 1], CultureInfo.InvariantCulture));
                listPonitF.Add(myPointF);
            }

            return listPonitF;
        }

        /// <summary>
        ///     Get List All Pointf of Freehand shape
        /// </summary>
        /// <param name="strPoint"></param>
        /// <returns></returns>
        public static List<PointF> GetAllPoinfOfFreeHand(string strPoint)
        {
            // Flattens every stroke into one list, e.g. "1,2|3,4,5,6" gives three points. Empty
            // strokes are skipped, and null input returns null rather than an empty list.
            var listPointAll = new List<PointF>();
            var arrListLine = GetListLine(strPoint);
            if (arrListLine == null) return null;
            for (var i = 0; i < arrListLine.Count(); i++)
            {
                var arrListPoint = GetListPointF(arrListLine[i]);
                if (arrListPoint == null) continue;
                foreach (var point in arrListPoint)
                    listPointAll.Add(point);
            }

            return listPointAll;
        }

        /// <summary>
        ///     Convert List Points of PointF to 1 string
        /// </summary>
        /// <param name="listPointf"></param>
        /// <returns></returns>
        public static string ConvertPointFtoString(List<PointF> listPointf)
        {
            // Writes pairs with a comma between them but not after the last, e.g. (1,2),(3,4)
            // gives "1,2,3,4". An empty list gives "". This is the inverse of GetListPointF for
            // one stroke.
            var strConvertResult = "";
            for (var i = 0; i < listPointf.Count(); i++)
            {
                strConvertResult += listPointf[i].X.ToString(CultureInfo.InvariantCulture) + "," +
                                    listPointf[i].Y.ToString(CultureInfo.InvariantCulture);
                if (!i.Equals(listPointf.Count() - 1)) strConvertResult += ",";
            }

            return strConvertResult;
        }

        public static string ConvertPointFtoString(PointF pointF)
        {
            return pointF.X.ToString(CultureInfo.InvariantCulture) + "," + pointF.Y.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a rectangle with negative width or height into the same area with a top-left
        /// origin and positive size, e.g. X 50, Width -20 becomes X 30, Width 20.
        /// </summary>
        public static RectangleF CheckPointOfRectangleF(RectangleF rectangleF)
        {
            var newRectFLeft = Math.Min(rectangleF.X, rectangleF.X + rectangleF.Width);
            var newRectFTop = Math.Min(rectangleF.Y, rectangleF.Y + rectangleF.Height);
            var newRectFWidth = Math.Abs(rectangleF.Width);
            var newRectFHeight = Math.Abs(rectangleF.Height);
            var newRectF = new RectangleF();
            newRectF.X = newRectFLeft;
            newRectF.Y = newRectFTop;
            newRectF.Width = newRectFWidth;
            newRectF.Height = newRectFHeight;
            return newRectF;
        }

        /// <summary>
        ///     Draw Text into line
        /// </summary>
        /// <param name="g"></param>
        /// <param name="valShape"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        public static void DrawTextForLine(Graphics g, DocDrive_Windows.WebAPI.WebResponse.ValShape valShape, PointF startPoint, PointF endPoint)
        {
            // Draws the text centred in the box spanned by the two line end points. The font size
            // is not scaled by zoom here, unlike in DrawTextForRect.
            if (valShape.text == null) return;
            var fontText = GetFont(valShape.font_size, valShape.font_bold, valShape.font_italic);
            using (Brush brush = GetBrushOfShape(valShape.color))
            {
                using (var draw_font = fontText)
                {
                    // For example, start (100,50) and end (40,60) give size (-60,10). Normalising
                    // gives (40,50,60,10), and the minimum below then raises the height to 20.
                    var rectP = new RectangleF(startPoint, new SizeF(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y));
                    rectP = CheckPointOfRectangleF(rectP);
                    //Fix width >= 20
                    if (rectP.Width < 20) rectP.Width = 20;
                    if (rectP.Height < 20) rectP.Height = 20;
                    // Rectangle.Round rounds each coordinate to the nearest integer for the
                    // integer overload of DrawString.
                    var rect = Rectangle.Round(rectP);
                    var format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    var drawString = "";
                    try
                    {
                        // Text is expected as Base64 of UTF-8 bytes; a string that is not valid
                        // Base64 is logged and drawn as it is.
                        drawString = Encoding.UTF8.GetString(Convert.FromBase64String(valShape.text));
                    }
                    catch (Exception ex)
                    {
                        DLog.Writer.Error(ex, "Exception");
                        drawString = valShape.text;
                    }
                    g.DrawString(drawString, draw_font, brush, rect, format);
                }
            }
        }

        /// <summary>
        ///     Draw Text to Rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="valShape"></param>
        /// <param name="rectf"></param>
        public static void DrawTextForRect(Graphics g, DocDrive_Windows.WebAPI.WebResponse.ValShape valShape, RectangleF rectf, float zoomShape = 1f)
        {
            // Draws wrapped, centred text inside the shape rectangle, with the font size scaled by
            // zoomShape. Null text draws nothing.
            if (valShape.text == null) return;
            using (var b = GetBrushOfShape(valShape.color))
            {
                using (var draw_font = GetFont(valShape.font_size * zoomShape, valShape.font_bold, valShape.font_italic))
                {
                    var rect = Rectangle.Round(rectf);

                    var format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;

                    var drawString = "";
                    try
                    {
                        drawString = Encoding.UTF8.GetString(Convert.FromBase64String(valShape.text));
                    }
                    catch (Exception ex)
                    {
                        DLog.Writer.Error(ex, "Exception");
                        drawString = valShape.text;
                    }

                    // Enum.ToObject(...).ToString() yields the ColorType member name, e.g. "Red",
                    // and Color.FromName maps that name to a fully opaque colour rather than the
                    // alpha 191 used by the brushes.
                    var color = Enum.ToObject(typeof(ColorType), valShape.color).ToString();
                    var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                                TextFormatFlags.WordBreak;
                    // The text box is inset 5 pixels on every side, e.g. a 100x40 rectangle
                    // becomes 90x30 at (X+5, Y+5). Anything narrower or shorter than 10 pixels
                    // gives a negative size.
                    var rectangle = new Rectangle(rect.X + 5, rect.Y + 5, rect.Width - 10, rect.Height - 10);
                    TextRenderer.DrawText(g, drawString, draw_font, rectangle, Color.FromName(color), flags);
                }
            }
        }

        /// <summary>
        ///     Check Point On Line Segment or not
        /// </summary>
        /// <param name="poinfMouse"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="epsilon">Khoảng Cách gần nhất từ poinfMouse đến Line </param>
        /// <returns></returns>
        public static bool PointOnLineSegment(PointF poinfMouse, bool isLeft, PointF pt1, PointF pt2,
                                              double epsilon = 0.1)
        {

            // Get the segment's bounding box.
            if (poinfMouse.X - Math.Max(pt1.X, pt2.X) > epsilon ||
                Math.Min(pt1.X, pt2.X) - poinfMouse.X > epsilon ||
                poinfMouse.Y - Math.Max(pt1.Y, pt2.Y) > epsilon ||
                Math.Min(pt1.Y, pt2.Y) - poinfMouse.Y > epsilon)
                return false;

            // If the line segment is nearly vertical,
            // compare the X values of its end points.
            if (Math.Abs(pt2.X - pt1.X) < epsilon)
            {
                // See if the closest point on the segment is
                // within epsilon of the point.
                return Math.Abs(pt1.X - poinfMouse.X) < epsilon || Math.Abs(pt2.X - poinfMouse.X) < epsilon;
            }

            // The nearly horizontal case mirrors the vertical one, comparing the Y values of the
            // end points.
            if (Math.Abs(pt2.Y - pt1.Y) < epsilon)
            {
                // See if the closest point on the segment is
                // within epsilon of the point.
                return Math.Abs(pt1.Y - poinfMouse.Y) < epsilon || Math.Abs(pt2.Y - poinfMouse.Y) < epsilon;
            }

            // x is where the segment's line reaches the mouse's Y, and y is where it reaches the
            // mouse's X. The point is a hit if either gap is under epsilon. For example, pt1
            // (0,0), pt2 (10,10) and mouse (5,5.05) give y = 5, a gap of 0.05 < 0.1, so true. The
            // two branches above return whenever either difference is under epsilon, which keeps
            // these divisors away from zero.
            var x = pt1.X + (poinfMouse.Y - pt1.Y) * (pt2.X - pt1.X) / (pt2.Y - pt1.Y);
            var y = pt1.Y + (poinfMouse.X - pt1.X) * (pt2.Y - pt1.Y) / (pt2.X - pt1.X);
            return Math.Abs(poinfMouse.X - x) < epsilon || Math.Abs(poinfMouse.Y - y) < epsilon;
        }

        /// <summary>
        /// Inflates the rectangle by half of sizeEditPoint on each side and tests the whole area,
        /// interior included, with inclusive bounds. With the default 10, rect (0,0,100,50) accepts
        /// (103,20) and rejects (106,20).
        /// </summary>
        public static bool PointOnRectSegment(PointF poinfMouse, RectangleF myRectangleF, float sizeEditPoint = 10)
        {
            var delta = sizeEditPoint / 2;
            if (poinfMouse.Y >= myRectangleF.Top - delta && poinfMouse.Y <= myRectangleF.Bottom + delta &&
                poinfMouse.X >= myRectangleF.Left - delta && poinfMouse.X <= myRectangleF.Right + delta)
                return true;
            return false;
        }

        /// <summary>
        /// Shifts every point of every stroke by (-xValue, -yValue) and rejoins the strokes with
        /// '|'. For example, "10,10,20,20|30,30" shifted by (5,5) gives "5,5,15,15|25,25". Null
        /// points give "".
        /// </summary>
        public static string RecalculatePointF(DocDrive_Windows.WebAPI.WebResponse.ValShape curShape, float xValue, float yValue)
        {
            var arrayList = GetListLine(curShape.points);
            var points = "";
            if (arrayList != null)
                for (var j = 0; j < arrayList.Count(); j++)
                {
                    var arrayPoints = GetListPointF(arrayList[j]);
                    if (arrayPoints != null)
                    {
                        var newListPoints = new List<PointF>();
                        foreach (var point in arrayPoints)
                        {
                            var newPoint = point;
                            newPoint.X -= xValue;
                            newPoint.Y -= yValue;
                            newListPoints.Add(newPoint);
                        }

                        points += ConvertPointFtoString(newListPoints);
                        if (!j.Equals(arrayList.Count() - 1)) points += "|";
                    }
                }

            return points;
        }

        /// <summary>
        /// Always Arial. A size of 0 becomes 12, and Bold and Italic are combined as flags; Regular
        /// is 0, so OR-ing it changes nothing. The caller disposes the font.
        /// </summary>
        public static Font GetFont(float fontSize, bool isBold, bool isItalic)
        {
            var fontBold = FontStyle.Regular;
            var fontItalic = FontStyle.Regular;
            if (isBold) fontBold = FontStyle.Bold;
            if (isItalic) fontItalic = FontStyle.Italic;
            fontSize = fontSize == 0 ? 12 : fontSize;
            var fontStyle = fontBold | fontItalic;
            return new Font("Arial", fontSize, fontStyle);
        }

        /// <summary>
        /// Computes a Bézier control point near h1 for a centripetal Catmull-Rom curve (alpha 0.5)
        /// through h0, h1 and h2. For example, (0,0), (1,0), (2,0) give d01 = d12 = 1, a numerator
        /// of (2,0) + 6*(1,0) = (8,0) and a denominator of 3*1*2 = 6, so the result is (1.33, 0).
        /// If h0 equals h1, the denominator is 0 and the float result becomes infinite or NaN.
        /// </summary>
        public static PointF GetControlPoint(PointF h0, PointF h1, PointF h2)
        {
            var alpha = 0.5f;
            var pow = 2 * alpha;

            var d01 = VectorLength(VectorSub(h1, h0));
            var d12 = VectorLength(VectorSub(h2, h1));

            var lfvalue = VectorSub(VectorMul((float)Math.Pow(d01, pow), h2), VectorMul((float)Math.Pow(d12, pow), h0));
            lfvalue = VectorAdd(lfvalue,
                VectorMul(2 * (float)Math.Pow(d01, pow) + 3 * (float)Math.Pow(d01, alpha) * (float)Math.Pow(d12, alpha) +
                          (float)Math.Pow(d12, pow), h1));

            var denom = 3 * (float)Math.Pow(d01, alpha) * (float)(Math.Pow(d01, alpha) + (float)Math.Pow(d12, alpha));

            return VectorMul(1 / denom, lfvalue);
        }

        private static float VectorLength(PointF pointF)
        {
            // The Euclidean length of the vector from the origin to the point.
            return (float)Math.Sqrt(Math.Pow(pointF.X, 2d) + Math.Pow(pointF.Y, 2d));
        }

        private static PointF VectorAdd(PointF pointFA, PointF pointFB)
        {
            return new PointF(pointFA.X + pointFB.X, pointFA.Y + pointFB.Y);
        }

        private static PointF VectorSub(PointF pointFA, PointF pointFB)
        {
            return new PointF(pointFA.X - pointFB.X, pointFA.Y - pointFB.Y);
        }

        private static PointF VectorMul(float mulVal, PointF pointF)
        {
            return new PointF(mulVal * pointF.X, mulVal * pointF.Y);
        }

        /// <summary>
        /// Public entry that ends editing on every shape under the control and persists any
        /// changes; doc fills in shapes that have no document yet.
        /// </summary>
        public static void RemoveSelectShape(Control c, DocumentResponse doc = null)
        {
            RemoveSelectOfAllShape(c, doc);
        }

        /// <summary>
        ///     BỏTrạng thái đang sửa chữa trên tất cả Shape
        /// </summary>
        /// <param name="container"></param>
        private static void RemoveSelectOfAllShape(Control container, DocumentResponse doc)
        {
            // Walks the tree depth-first, handling a control's children before the control itself.
            foreach (Control c in container.Controls)
            {
                RemoveSelectOfAllShape(c, doc);
                if (c is ShapeBase)
                {
                    // Free hand does not have point now need to update
                    if (c is ShapeFreehand) ((ShapeFreehand)c).UpdatePointOfFreeHandShape();

                    var curShape = c as ShapeBase;
                    curShape.clicked = false;
                    curShape.isResize = false;
                    curShape.isSelected = false;
                    curShape.isDraw = false;
                    curShape.PageBrakeOpFacingPage();

                    var valShape = curShape.valShape;

                    if (doc != null && curShape.DocumentResponse == null) {
                        curShape.DocumentResponse = doc;
                    }

                    // in case Marker dont have shelf_id
                    if (curShape.ShelfId == null)
                    {
                        // This needs curShape.DocumentResponse set, by doc or earlier, or it
                        // throws NullReferenceException.
                        curShape.ShelfId = curShape.DocumentResponse.source_shelf_id.ToString();
                    }

                    var shelfId = curShape.ShelfId;
                    var bookResponse = curShape.DocumentResponse;
                    var parentOfShape = curShape.Parent;

                    //detect shelfId and doc from database
                    if (!string.IsNullOrEmpty(curShape.valShape.key))
                    {
                        // Looks up the stored marker so a missing shelf or document can be
                        // recovered from its Shelf_id and File_key. If no row exists and one of
                        // them is still missing, reading marker throws.
                        var marker = DataContextService.SafeCall(() => DBHelper.GetCurrentContext().DbAllMarkers.ToList()
                            .FirstOrDefault(n => n.Key_path == curShape.valShape.key));


                        //shelfId
                        if (shelfId == null)
                        {
                            curShape.ShelfId = marker.Shelf_id;
                            shelfId = marker.Shelf_id;
                        }

                        // doc
                        if (bookResponse == null)
                        {
                            curShape.DocumentResponse = DownloadAll
                                .Instance.bookShelf.docs.FirstOrDefault(n => n.key == marker.File_key);
                            bookResponse = curShape.DocumentResponse;
                        }
                    }

                    // A new shape gets its key
                    valShape.key = valShape.key ?? Guid.NewGuid().ToString();
                    var oldValShape = GetShapeByKey(valShape.key);
                    // A freehand whose points are null after the update is soft-deleted, removed
                    // from its parent and followed by a sync of the viewer.
                    if (c is ShapeFreehand && valShape.key != null && valShape.points == null)
                    {
                        RemoveShape(bookResponse, shelfId, valShape);
                        parentOfShape?.Controls.Remove(c);
                        ((frmViewer)FormFactory.GetBookViewerForm()).SyncContent();
                    }
                    else if (ComparationUtils.Comparate2Object(valShape, oldValShape) == false)
                    {
                        // Update Db if the shape is new or has changed
                        UpdateShapeToDb(bookResponse, shelfId, valShape);
                        ((frmViewer)FormFactory.GetBookViewerForm()).SyncContent();
                    }

                    // After the removal above the control has no parent, so this returns from the
                    // whole method, and later siblings in this container are not visited in this
                    // call.
                    if (c.Parent == null) return;
                    c.Parent.Refresh();
                }
            }
        }

        /// <summary>
        /// True if any descendant ShapeBase is resizing; it checks isResize only, not isSelected.
        /// </summary>
        public static bool isSelectShape(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (isSelectShape(c)) return true;
                if (c is ShapeBase)
                    if (((ShapeBase)c).isResize)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// True if any descendant ShapeBase is in drawing mode.
        /// </summary>
        public static bool isDrawShape(Control container)
        {
            foreach (Control c in container.Controls)
            {
                if (isDrawShape(c)) return true;
                if (c is ShapeBase)
                    if (((ShapeBase)c).isDraw)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Recurses into each child first, then closes the first open right-click menu among the
        /// siblings at this level; the break stops scanning the remaining siblings.
        /// </summary>
        public static void CloseMenuRightShape(Control container)
        {
            foreach (Control c in container.Controls)
            {
                CloseMenuRightShape(c);
                if (c is ShapeBase)
                    if (((ShapeBase)c).MenuShowOrNot())
                    {
                        ((ShapeBase)c).CloseMenuRightClick();
                        break;
                    }
            }
        }

        /// <summary>
        /// Shrinks a freehand's rectangle to the bounding box of its points, padded by 10 /
        /// zoomShape, and rebases the points onto the new top-left. The object passed in is
        /// modified and returned. For example, zoom 2 gives padding 5, so points (20,30) and
        /// (60,80) in rect "0,0,100,100" become rect "15,25,50,60" with points "5,5,45,55".
        /// </summary>
        public static DocDrive_Windows.WebAPI.WebResponse.ValShape ResizeRectOfFreeHand(DocDrive_Windows.WebAPI.WebResponse.ValShape curShape, float zoomShape = 1)
        {
            var arrListPonitF = GetAllPoinfOfFreeHand(curShape.points);
            var currentRect = ConvertStringToRectF(curShape.rect);
            if (arrListPonitF != null)
            {
                ConvertStringToRectF(curShape.rect);
                var maxRight = arrListPonitF.Max(a => a.X) + 10 / zoomShape;
                var maxBot = arrListPonitF.Max(a => a.Y) + 10 / zoomShape;
                var maxLeft = arrListPonitF.Min(a => a.X) - 10 / zoomShape;
                var maxUp = arrListPonitF.Min(a => a.Y) - 10 / zoomShape;
                // The padded box is clamped to 0 on the left and top and to the current width and
                // height on the right and bottom.
                if (maxLeft < 0) maxLeft = 0;
                if (maxUp < 0) maxUp = 0;

                if (maxRight > currentRect.Width)
                    maxRight = currentRect.Width;
                if (maxBot > currentRect.Height)
                    maxBot = currentRect.Height;

                var maxWidth = maxRight - maxLeft;
                var maxHeight = maxBot - maxUp;
                var newRectangleF = new RectangleF(maxLeft, maxUp, maxWidth, maxHeight);
                curShape.rect = ConvertRectFtoString(newRectangleF);
                curShape.points =
                    RecalculatePointF(curShape, newRectangleF.Left, newRectangleF.Top);
            }

            return curShape;
        }

        /// <summary>
        /// Scales both dimensions up by the zoom factor; the Reduce methods below divide by it
        /// instead.
        /// </summary>
        public static SizeF IncreaseZoomOfSizeF(SizeF sizeF, float m_fZoom = 1)
        {
            return new SizeF(sizeF.Width * m_fZoom, sizeF.Height * m_fZoom);
        }

        public static SizeF ReduceZoomOfSizeF(SizeF sizeF, float m_fZoom = 1)
        {
            return new SizeF(sizeF.Width / m_fZoom, sizeF.Height / m_fZoom);
        }

        /// <summary>
        /// Dividing by a zoom of 0 gives infinite coordinates. At zoom 1.5, (30,40) becomes (20,
        /// 26.67).
        /// </summary>
        public static PointF ReduceZoomOfPoint(PointF poinF, float m_fZoom = 1)
        {
            var newPointF = poinF;
            newPointF.X = newPointF.X / m_fZoom;
            newPointF.Y = newPointF.Y / m_fZoom;
            return newPointF;
        }

        public static PointF IncreaseZoomOfPoint(PointF poinF, float m_fZoom = 1)
        {
            var newPointF = poinF;
            newPointF.X = newPointF.X * m_fZoom;
            newPointF.Y = newPointF.Y * m_fZoom;
            return newPointF;
        }
    }
}
