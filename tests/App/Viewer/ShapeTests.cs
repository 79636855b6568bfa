using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.CustomControl.Shape;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.UI.Main.Viewer;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.WebAPI.WebResponse;
using Xunit;
using static DocDrive.Tests.App.Viewer.ViewerSession;

namespace DocDrive.Tests.App.Viewer
{
    /// <summary>
    /// Shapes over a page: drawn on a panel as the viewer does (page at 10,10, zoom 1), then
    /// driven with the mouse: select, resize, move, freehand strokes; each change lands in valShape.
    /// </summary>
    [Collection("Viewer")]
    public class ShapeTests
    {
        private readonly ViewerSession _session;

        public ShapeTests(ViewerSession session)
        {
            _session = session;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static T OnPanel<T>(T shape, ValShape valShape, PointF location, SizeF size) where T : ShapeBase
        {
            var panel = new Panel { Size = new Size(800, 1000) };
            shape.Parent = panel;
            shape.isLeft = true;
            shape.valShape = valShape;
            shape.CanvasMarginLeft = 10;
            shape.MarginLeft = 10;
            shape.MarginTop = 10;
            shape.ZoomShape = 1;
            shape.LocationShape = location;
            shape.SizeShape = size;
            panel.Controls.Add(shape);
            return shape;
        }

        private static ShapeLine LineOnPanel(ValShape valShape, PointF start, PointF end)
        {
            var shape = new ShapeLine();
            var panel = new Panel { Size = new Size(800, 1000) };
            shape.Parent = panel;
            shape.valShape = valShape;
            shape.MarginLeft = 10;
            shape.MarginTop = 10;
            shape.ZoomShape = 1;
            shape.PointStart = start;
            shape.PointEnd = end;
            shape.InitLine();
            panel.Controls.Add(shape);
            return shape;
        }

        private static void Mouse(Control c, string handler, MouseButtons button, Point p)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        private static void Paint(Control c)
        {
            using (var bitmap = new Bitmap(c.Width, c.Height))
            using (var g = Graphics.FromImage(bitmap))
            {
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(c, new object[] { new PaintEventArgs(g, c.ClientRectangle) });
            }
        }

        /// <summary>Selects the shape with a press on it; the paint then shows its edit points.</summary>
        private static void Select(ShapeBase shape, Point onShape)
        {
            Mouse(shape, "OnMouseMove", MouseButtons.None, onShape);
            Mouse(shape, "OnMouseDown", MouseButtons.Left, onShape);
            Mouse(shape, "OnMouseUp", MouseButtons.Left, onShape);
            Paint(shape);
        }

        private static RectangleF Rect(ValShape valShape) => ShapeUtils.ConvertStringToRectF(valShape.rect);

        [Fact]
        public void Rectangle_DraggedAtItsBottomRightPoint_GrowsOnThePage()
        {
            // 200 x 100 at page x 100, bottom y 500 (PDF units, y upwards)
            var valShape = new ValShape { pattern = (int)ShapeType.Rect, color = 1, rect = "100,500,200,100" };
            var shape = OnPanel(new ShapeRectangle(), valShape, new PointF(100, 192), new SizeF(200, 100));
            Assert.Equal(new Rectangle(100, 192, 220, 120), shape.Bounds);

            Select(shape, new Point(110, 60));
            Assert.True(shape.isResize);

            var corner = new Point(210, 110);               // the bottom-right edit point, in the shape
            Mouse(shape, "OnMouseMove", MouseButtons.None, corner);
            Assert.Equal(Cursors.SizeNWSE, shape.Cursor);
            Mouse(shape, "OnMouseDown", MouseButtons.Left, corner);
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(240, 130));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(240, 130));

            Assert.Equal(new RectangleF(100, 480, 230, 120), Rect(valShape));
            Assert.Equal(new Size(250, 140), shape.Size);
        }

        [Fact]
        public void Ellipse_DraggedByItsBody_MovesOnThePage()
        {
            var valShape = new ValShape { pattern = (int)ShapeType.Circle, color = 2, rect = "100,500,200,100" };
            var shape = OnPanel(new ShapeEllipse(), valShape, new PointF(100, 192), new SizeF(200, 100));
            Select(shape, new Point(110, 60));

            Mouse(shape, "OnMouseMove", MouseButtons.None, new Point(110, 60));
            Assert.Equal(Cursors.SizeAll, shape.Cursor);
            Mouse(shape, "OnMouseDown", MouseButtons.Left, new Point(110, 60));
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(150, 40));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(150, 40));

            Assert.Equal(new Point(140, 172), shape.Location);
            Assert.Equal(new RectangleF(140, 520, 200, 100), Rect(valShape));
        }

        [Theory]
        [InlineData("", "100,500", "120,510")]
        [InlineData("de-DE", "100.5,500", "120.5,510")]    // a comma culture: the ends keep their stored form
        public void Line_DraggedByItsBody_MovesBothEnds(string culture, string start, string movedStart)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            var valShape = new ValShape { pattern = (int)ShapeType.Line, color = 0, pnt1 = start, pnt2 = "300,400", rect = "100,400,200,100" };
            var shape = LineOnPanel(valShape, new PointF(100, 292), new PointF(300, 392));   // page height 792: y from the top
            Assert.Equal(new Rectangle(100, 292, 220, 120), shape.Bounds);

            var middle = new Point(110, 60);                   // on the line, half way
            Select(shape, middle);
            Mouse(shape, "OnMouseMove", MouseButtons.None, middle);
            Assert.Equal(Cursors.SizeAll, shape.Cursor);
            Mouse(shape, "OnMouseDown", MouseButtons.Left, middle);
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(130, 50));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(130, 50));

            Assert.Equal(movedStart, valShape.pnt1);
            Assert.Equal("320,410", valShape.pnt2);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void Line_Upright_DraggedAtItsLowerEnd_GrowsDownwards()
        {
            var valShape = new ValShape { pattern = (int)ShapeType.Line, color = 0, pnt1 = "100,500", pnt2 = "100,400", rect = "100,400,0,100" };
            var shape = LineOnPanel(valShape, new PointF(100, 292), new PointF(100, 392));

            Select(shape, new Point(10, 60));
            var lowerEnd = new Point(10, 110);
            Mouse(shape, "OnMouseMove", MouseButtons.None, lowerEnd);
            Assert.Equal(Cursors.SizeNS, shape.Cursor);
            Mouse(shape, "OnMouseDown", MouseButtons.Left, lowerEnd);
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(10, 118));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(10, 118));

            Assert.Equal("100,500", valShape.pnt1);
            Assert.Equal("100,392", valShape.pnt2);
        }

        [Fact]
        public void Freehand_TwoStrokes_KeepTheirPointsAndTheRectangleShrinksToThem()
        {
            var valShape = new ValShape { pattern = (int)ShapeType.FreeHand, color = 3, rect = "0,0,600,800" };
            var shape = OnPanel(new ShapeFreehand(), valShape, new PointF(0, 0), new SizeF(600, 800));
            Paint(shape);                                       // no points yet: drawing starts
            Assert.True(shape.isDraw);

            Mouse(shape, "OnMouseDown", MouseButtons.Left, new Point(110, 110));
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(160, 110));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(160, 110));
            Mouse(shape, "OnMouseDown", MouseButtons.Left, new Point(110, 210));
            Mouse(shape, "OnMouseMove", MouseButtons.Left, new Point(210, 210));
            Mouse(shape, "OnMouseUp", MouseButtons.Left, new Point(210, 210));

            Assert.Equal(2, ShapeUtils.GetListLine(valShape.points.TrimEnd('|')).Length);

            shape.UpdatePointOfFreeHandShape();
            // strokes from x 100 to 200 and y (upwards) 600 to 700, plus 10 around them
            Assert.Equal(new RectangleF(90, 590, 120, 120), Rect(valShape));
            Assert.Equal(new Rectangle(90, 90, 140, 140), shape.Bounds);
        }
    
        /// <summary>
        /// A rectangle from the shape palette, deselected by one click on the page: stored at once, it stays
        /// through the contents button and a page change and back.
        /// </summary>
        [Fact]
        public void Rectangle_DeselectedByOneClickOnThePage_IsStored_AndStaysThroughTheContentsAndAPageChange()
        {
            var document = Document("viewer-shape", new[] { "Shape one", "Shape two", "Shape three" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                ChooseShape(viewer, "btnRect");
                Pump();
                var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Call(pages, "_pbRight_MouseDown", Field<PictureBox>(pages, "_pbRight"), click);
                Call(pages, "_pbRight_MouseUp", Field<PictureBox>(pages, "_pbRight"), click);

                Call(viewer, "btnTableContent_Click", null, EventArgs.Empty);
                Pump();
                Assert.Single(Shapes<ShapeRectangle>(viewer));
                pages.JumpToPage(1);
                Pump();
                pages.JumpToPage(0);
                Pump();
                Assert.Single(Shapes<ShapeRectangle>(viewer));
                Assert.Single(ShapeUtils.GetListShapeInDB(ShelfId.ToString(), document.key, 0));
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }

        /// <summary>Of two rectangles, the one behind is moved: one click on the page stores the move too.</summary>
        [Fact]
        public void Rectangles_TheOneBehindMoved_IsStoredByTheClickOnThePage()
        {
            var document = Document("viewer-shapes", new[] { "Shapes one", "Shapes two" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                ChooseShape(viewer, "btnRect");
                Pump();
                ChooseShape(viewer, "btnRect");
                Pump();
                ShapeRectangle behind = Shapes<ShapeRectangle>(viewer).Last();
                var body = new Point(behind.Width / 2, behind.Height / 2);
                Select(behind, body);
                Mouse(behind, "OnMouseMove", MouseButtons.None, body);
                Mouse(behind, "OnMouseDown", MouseButtons.Left, body);
                Mouse(behind, "OnMouseMove", MouseButtons.Left, new Point(body.X + 40, body.Y + 20));
                Mouse(behind, "OnMouseUp", MouseButtons.Left, new Point(body.X + 40, body.Y + 20));

                var click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Call(pages, "_pbRight_MouseDown", Field<PictureBox>(pages, "_pbRight"), click);
                Call(pages, "_pbRight_MouseUp", Field<PictureBox>(pages, "_pbRight"), click);

                Assert.False(behind.isResize);
                Assert.Equal(behind.valShape.rect, ShapeUtils.GetListShapeInDB(ShelfId.ToString(), document.key, 0).Single(s => s.key == behind.valShape.key).rect);
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }

        /// <summary>
        /// A freehand stroke on the page, then one click on the page (the drawing covers it, so the click is the
        /// drawing's) and the contents button: the stroke is stored and drawn again beside the contents.
        /// </summary>
        [Fact]
        public void Freehand_StillBeingDrawn_IsStored_AtTheContentsButton()
        {
            var document = Document("viewer-freehand", new[] { "Draw one", "Draw two", "Draw three" }, false);
            _session.BookShelf.docs.Add(document);
            frmViewer viewer = _session.Open(document);
            try
            {
                ChooseShape(viewer, "btnFreeHand");
                Pump();
                ShapeFreehand drawing = Shapes<ShapeFreehand>(viewer).Single();
                Paint(drawing);
                Mouse(drawing, "OnMouseDown", MouseButtons.Left, new Point(110, 110));
                Mouse(drawing, "OnMouseMove", MouseButtons.Left, new Point(160, 130));
                Mouse(drawing, "OnMouseUp", MouseButtons.Left, new Point(160, 130));
                Mouse(drawing, "OnMouseDown", MouseButtons.Left, new Point(5, 5));
                Mouse(drawing, "OnMouseUp", MouseButtons.Left, new Point(5, 5));

                Call(viewer, "btnTableContent_Click", null, EventArgs.Empty);
                Pump();
                Assert.Single(Shapes<ShapeFreehand>(viewer));
                Assert.Single(ShapeUtils.GetListShapeInDB(ShelfId.ToString(), document.key, 0), s => s.pattern == (int)ShapeType.FreeHand);
            }
            finally
            {
                viewer.Close();
                _session.BookShelf.docs.Remove(document);
            }
        }

        [Fact]
        public void Arrow_OnThePage_GoingToAnotherPageThroughTheContents_KeepsTheViewerRunning()
        {
            var raised = new List<Exception>();
            ThreadExceptionEventHandler report = (sender, e) => raised.Add(e.Exception);  // as the program's own handler gets them
            Application.ThreadException += report;
            frmViewer viewer = _session.Open(_session.Alpha);
            try
            {
                PageViewerControl pages = viewer.PageViewerControl;
                // the shape palette, Arrow chosen: the arrow stands on page 0
                ChooseShape(viewer, "btnArrow");
                Pump();

                Call(viewer, "btnTableContent_Click", null, EventArgs.Empty);
                pages.GetTreeView().SelectedNode = pages.GetTreeView().Nodes[0].Nodes[1];
                Pump(500);
                Assert.Equal(1, pages.CurrentPageIndex);
                Assert.Empty(raised);
            }
            finally
            {
                Application.ThreadException -= report;
                viewer.Close();
            }
        }
    }
}
