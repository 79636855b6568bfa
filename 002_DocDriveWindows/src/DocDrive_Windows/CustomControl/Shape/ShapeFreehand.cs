/*
 * Freehand drawing shape: mouse drags and touch pans append points to valShape.points, and each
 * paint turns every stroke into a smoothed curve. Within a stroke, points are joined by ',', and a
 * trailing '|' closes the stroke. Points are stored unzoomed, with Y measured upward from the
 * control's bottom and offset by the start point. GetCorrectLocation converts input into that
 * form, and ConverListPointToWriteByHand converts it back for drawing. Outside drawing mode the
 * mouse resizes or moves the shape, resizing scales every stored point by the change of
 * valShape.rect, and UpdatePointOfFreeHandShape shrinks the rectangle to the strokes once drawing
 * is done.
 */
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils.Shape;
using DocDrive_Windows.WebAPI.WebResponse;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// class ShapeFreehand, inherits from ShapeBase, is to draw, resize object as  Freehand.
    /// </summary>
    class ShapeFreehand : ShapeBase, IShape
    {
        /// <summary>
        /// list line
        /// </summary>
        private List<string[]> listLine = new List<string[]>();
        /// <summary>
        /// Mouses current point
        /// </summary>
        private PointF _mouseCurrentPoint = PointF.Empty;
        /// <summary>
        /// Touch gestures over the shape
        /// </summary>
        private Alteridem.WinTouch.GestureListener _gesture;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ShapeFreehand()
        {
            // The control's integer bounds are rounded from the float LocationShape and SizeShape.
            Location = Point.Round(LocationShape);
            Size = Size.Round(SizeShape);
            Paint += ShapeFreehand_Paint;
        }

        /// <summary>
        /// Call OnDrawable and DrawEditPointForRect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShapeFreehand_Paint(object sender, PaintEventArgs e)
        {
            // Strokes are painted first so the edit handles drawn when isResize is set land on top
            // of them; listPointEditTemp is cleared in between.
            OnDrawable(e.Graphics);
            listPointEditTemp = null;
            if (isResize)
            {
                DrawEditPointForRect(e.Graphics);
            }
        }

        /// <summary>
        /// Draw object as Freehand.
        /// </summary>
        /// <param name="g"></param>
        public void OnDrawable(Graphics g)
        {
            // Each element is one stroke's point string; a null result means nothing has been
            // drawn yet and sends the shape into drawing mode below.
            string[] listPoint = ShapeUtils.GetListLine(valShape.points);
            RectangleF myRectangleF = GetRectFToDraw();
            // The zoom is divided out of the location here because ConverListPointToWriteByHand
            // adds it to the unzoomed points before multiplying by the zoom.
            myRectangleF.Location = ShapeUtils.ReduceZoomOfPoint(myRectangleF.Location, ZoomShape);
            // while lstPonit is not Null.
            if (listPoint != null)
            {
                // create Pen color , site , style
                using (Pen _penEdit = ShapeUtils.GetPenOfShape(valShape.color, penWidth, ZoomShape))
                {
                    for (int j = 0; j < listPoint.Count(); j++)
                    {
                        // An empty stroke string stops painting of this stroke and of every later
                        // one.
                        if(listPoint[j]== "")
                        {
                            return;
                        }
                        List<PointF> lstPoint = ShapeUtils.GetListPointF(listPoint[j]);
                        if (lstPoint != null)
                        {
                            lstPoint = ConverListPointToWriteByHand(lstPoint, myRectangleF, ZoomShape);

                            List<PointF> listPointDraw = new List<PointF>();
                            // Strokes of one or two points are padded by repeating the last point
                            // until they have three, the number needed for one control point.
                            while (lstPoint.Count > 0 && lstPoint.Count <= 2)
                            {
                                lstPoint.Add(lstPoint.Last());
                            }
                            if (lstPoint.Count > 2)
                            {
                                for (int i = 2; i < lstPoint.Count(); i++)
                                {
                                    // One control point per run of three consecutive points: a
                                    // stroke of n points (n ≥ 3) gives up to n − 2 curve points,
                                    // with NaN results skipped.
                                    PointF controller = ShapeUtils.GetControlPoint(lstPoint[i], lstPoint[i - 1], lstPoint[i - 2]);

                                    if (!float.IsNaN(controller.X) && !float.IsNaN(controller.Y))
                                    {
                                        listPointDraw.Add(controller);
                                    }
                                }
                            }
                            // Graphics.DrawCurve needs at least two points, so a lone control
                            // point is doubled; with none, the stroke is not drawn.
                            if(listPointDraw.Count == 1)
                            {
                                listPointDraw.Add(listPointDraw[0]);
                            }
                            if (listPointDraw.Count>1)
                            {
                                g.DrawCurve(_penEdit, listPointDraw.ToArray());
                            }
                            
                             
                        }
                    }
                }
            }
            else
            {
                // With no points yet, the shape switches to drawing mode with the default cursor,
                // which is the state OnMouseMove checks before appending points.
                isDraw = true;
                Cursor = Cursors.Default;
                DrawEditPointForRect(g);
            }

        }

        /// <summary>
        /// Draw line.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Points are appended only in drawing mode with the default cursor; otherwise the move
            // falls through to cursor update, resize and move handling.
            if (isDraw && Cursor == Cursors.Default)
            {
                var locationDraw = GetCorrectLocation(e.Location);
                if (e.Button == MouseButtons.Left)
                {
                    // A ',' joins the new point to the open stroke; after a '|' or on an empty
                    // string, the point starts a new stroke.
                    if (valShape.points != "" && valShape.points != null && !valShape.points.EndsWith("|"))
                    {
                        valShape.points += ",";
                    }
                    valShape.points += ShapeUtils.ConvertPointFtoString(locationDraw);
                    Refresh();
                }
                // The last converted position is kept even when no button is held.
                _mouseCurrentPoint = locationDraw;
            }
            else
            {
                // With no button down, or on the first move after a touch pan, the cursor is
                // recomputed for the pointer's place in the rectangle; isPan is cleared so this
                // happens once per pan.
                if (e.Button == MouseButtons.None || isPan)
                {
                    Cursor = ChangeCursorInRect(e, true);
                    isPan = false;
                }

                //Resize
                if (Cursor != Cursors.SizeAll && Cursor != Cursors.IBeam && _resizeKind != RESIZE_SHAPE.NORMAL && e.Button == MouseButtons.Left)
                {
                    // Returning here keeps a left drag that resizes from also being treated as a
                    // move.
                    OnResizeable(e);
                    return;
                }

                //Move
                if (Cursor == Cursors.SizeAll && _resizeKind == RESIZE_SHAPE.MOVE && e.Button == MouseButtons.Left)
                {
                    // Bounds are read before and after base handling, which may reposition the
                    // control, and both are passed to UpdateValShapeRect to keep valShape.rect in
                    // step.
                    var rectFOld = (RectangleF)Bounds;
                    base.OnMouseMove(e);
                    var rectFNew = (RectangleF)Bounds;
                    UpdateValShapeRect(rectFOld, rectFNew);
                }
            }
        }

        /// <summary>
        /// Call base OnMouseDown.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press records a point at once, so a click without movement still leaves a point;
            // unlike OnMouseMove, the cursor is not checked here.
            if (isDraw)
            {
                var locationDraw = GetCorrectLocation(e.Location);
                if (e.Button == MouseButtons.Left)
                {
                    if (valShape.points != "" && valShape.points != null && !valShape.points.EndsWith("|"))
                    {
                        valShape.points += ",";
                    }
                    valShape.points += ShapeUtils.ConvertPointFtoString(locationDraw);
                    Refresh();
                }
                _mouseCurrentPoint = locationDraw;
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// A stroke ends when the mouse is released.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The stroke is closed before base handling runs.
            EndStroke();
            base.OnMouseUp(e);
        }

        private void EndStroke()
        {
            // The '|' is added only once and only after at least one point, so repeated releases,
            // or releases outside drawing mode, add no empty strokes.
            if (isDraw && !string.IsNullOrEmpty(valShape.points) && !valShape.points.EndsWith("|"))
            {
                valShape.points += "|";
            }
        }

        /// <summary>
        /// Touch drawing: a pan over the shape draws a stroke as the mouse does.
        /// </summary>
        public void InitGesture()
        {
            // Returns early if a listener already exists, so repeated calls do not subscribe
            // Gesture_Pan twice.
            if (_gesture != null)
            {
                return;
            }
            Alteridem.WinTouch.GestureConfig[] configs = new Alteridem.WinTouch.GestureConfig[] { new Alteridem.WinTouch.GestureConfig() { Id = 4u, Want = 22u, Block = 8u } };
            _gesture = new Alteridem.WinTouch.GestureListener(this, configs);
            _gesture.Pan += Gesture_Pan;
        }

        private void Gesture_Pan(object sender, Alteridem.WinTouch.PanEventArgs e)
        {
            if (!isDraw)
            {
                return;
            }
            // isPan makes the next OnMouseMove recompute the cursor even though no mouse button is
            // reported.
            isPan = true;
            // The pan location is converted with PointToClient to client coordinates, then through
            // GetCorrectLocation just like a mouse point.
            var locationDraw = GetCorrectLocation(PointToClient(e.Location));
            if (!string.IsNullOrEmpty(valShape.points) && !valShape.points.EndsWith("|"))
            {
                valShape.points += ",";
            }
            valShape.points += ShapeUtils.ConvertPointFtoString(locationDraw);
            _mouseCurrentPoint = locationDraw;
            // The last pan event of a gesture closes the stroke, as a mouse release does.
            if (e.End)
            {
                EndStroke();
            }
            Refresh();
        }

        /// <summary>
        /// After drawing, the shape's rectangle is cut down to the drawn strokes (the points stay relative to it);
        /// a shape without strokes keeps no points, so that it is removed.
        /// </summary>
        public void UpdatePointOfFreeHandShape()
        {
            if (!isDraw)
            {
                return;
            }
            var strokes = ShapeUtils.GetAllPoinfOfFreeHand(valShape.points);
            // With no strokes, points are set to null and the shape keeps nothing to draw.
            if (strokes == null || strokes.Count == 0)
            {
                valShape.points = null;
                return;
            }
            // ResizeRectOfFreeHand writes into valShape.rect a rectangle positioned relative to
            // the old one, and adding the old position back gives the page rectangle; e.g. old
            // (100, 200) and cut (10, 5, 40, 30) give (110, 205, 40, 30).
            RectangleF oldRect = ShapeUtils.ConvertStringToRectF(valShape.rect);
            ShapeUtils.ResizeRectOfFreeHand(valShape, ZoomShape);
            RectangleF cutRect = ShapeUtils.ConvertStringToRectF(valShape.rect);
            RectangleF newRect = new RectangleF(oldRect.X + cutRect.X, oldRect.Y + cutRect.Y, cutRect.Width, cutRect.Height);
            valShape.rect = ShapeUtils.ConvertRectFtoString(newRect);

            // The control follows: its bottom stays at the page position of the rectangle's bottom.
            float bottom = LocationShape.Y + SizeShape.Height - cutRect.Y * ZoomShape;
            SizeShape = ShapeUtils.IncreaseZoomOfSizeF(cutRect.Size, ZoomShape);
            // Worked case at zoom 2: LocationShape.Y 50, height 100 and cutRect.Y 5 give a bottom
            // of 140; a cut height of 30 becomes 60, so the new Y is 80, and X moves right by
            // cutRect.X times the zoom.
            LocationShape = new PointF(LocationShape.X + cutRect.X * ZoomShape, bottom - SizeShape.Height);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// OnResizeable and update valShape.
        /// </summary>
        /// <param name="e">MouseEventArgs</param>
        public void OnResizeable(MouseEventArgs e)
        {

            // Order matters: the old valShape.rect must be read before UpdateValShapeRect replaces
            // it, because the ratio of new to old rectangle is what scales the points.
            var oldRectF = (RectangleF)Bounds;
            ResizeShapeRect(this, e, _resizeKind, true);
            var newRectf = (RectangleF)Bounds;
            RectangleF valShapeOldRect = ShapeUtils.ConvertStringToRectF(valShape.rect);
            UpdateValShapeRect(oldRectF, newRectf);
            RectangleF valShapeNewRect = ShapeUtils.ConvertStringToRectF(valShape.rect);
            ResizeSizePointOfFreeHand(valShapeOldRect, valShapeNewRect);
        }

        /// <summary>
        /// Maps stored points to control coordinates: X and Y are offset by the rectangle and
        /// multiplied by the zoom, then Y is mirrored about half the rectangle height, which in
        /// every branch gives Height − Y; e.g. height 100 and Y 30 give 70.
        /// </summary>
        private List<PointF> ConverListPointToWriteByHand(List<PointF> listPoint, RectangleF myRectangleF, float zoom = 1)
        {
            List<PointF> lstPoint = new List<PointF>();
            float half = myRectangleF.Height / 2;
            foreach (var item in listPoint)
            {
                PointF itemTemp = item;
                itemTemp.X = (item.X + myRectangleF.X) * zoom;
                itemTemp.Y = (item.Y - myRectangleF.Y) * zoom;
                if (itemTemp.Y < half)
                {
                    itemTemp.Y = itemTemp.Y + Math.Abs(half - itemTemp.Y) * 2;
                }
                else if (itemTemp.Y > half)
                {
                    itemTemp.Y = itemTemp.Y - Math.Abs(half - itemTemp.Y) * 2;
                }
                lstPoint.Add(itemTemp);
            }
            return lstPoint;
        }

        /// <summary>
        /// Scales every stored point by the width and height ratios of new to old rectangle, then
        /// rebuilds the string with '|' between strokes; e.g. 100×50 to 150×25 maps (20, 40) to
        /// (30, 20). Float division gives infinite or NaN factors, not an exception, for a zero old
        /// width or height.
        /// </summary>
        private void ResizeSizePointOfFreeHand(RectangleF oldRect, RectangleF newRect)
        {
            float W = newRect.Width / oldRect.Width;
            float H = newRect.Height / oldRect.Height;
            string[] listPoint = ShapeUtils.GetListLine(valShape.points);
            // while listPoint is not null
            if (listPoint != null)
            {
                string points = "";
                for(int j = 0; j < listPoint.Count(); j++)
                {
                    List<PointF> lstPoint = ShapeUtils.GetListPointF(listPoint[j]);
                    // Strokes that fail to parse are left out of the rebuilt string.
                    if (lstPoint != null)
                    {
                        int length = lstPoint.Count();
                        List<PointF> lstPointMedPath = new List<PointF>();
                        for (int i = 0; i < length; i++)
                        {
                            lstPointMedPath.Add(new PointF(lstPoint[i].X * W, lstPoint[i].Y * H));
                        }
                        points += ShapeUtils.ConvertPointFtoString( lstPointMedPath);
                        // No '|' is added after the final stroke, so the rebuilt string does not
                        // end with '|'.
                        if (!j.Equals(listPoint.Count()- 1) && !(points.EndsWith("|")))
                        {
                            points += "|";
                        }
                    }
                }
                valShape.points = points;
            }
        }

        /// <summary>
        /// Reverse Height of Form
        /// </summary>
        /// <param name="originPointF">Point</param>
        /// <returns>Point</returns>
        private PointF AxisOfYSymmetry(PointF originPointF)
        {
            // Flips Y against the bottom of the client area so that Y grows upward from the
            // control's bottom edge; e.g. a client height of 200 maps Y 50 to 150.
            PointF corectedPoint = originPointF;
            corectedPoint.Y = ClientRectangle.Bottom - originPointF.Y;
            return corectedPoint;
        }
        /// <summary>
        /// Correct point X .
        /// </summary>
        /// <param name="originPointF">Point</param>
        /// <returns>Point</returns>
        private PointF GetCorrectLocationX(PointF originPointF)
        {
            // ClientRectangle.Left is 0 for a control's client area, so this subtracts the start
            // point's X; the Y variant below works the same way.
            var corectedPoint = originPointF;
            var deltaX = GetStartPoint().X - ClientRectangle.Left;
            corectedPoint.X = originPointF.X - deltaX;
            return corectedPoint;
        }

        /// <summary>
        /// Correct point Y .
        /// </summary>
        /// <param name="originPointF">Point</param>
        /// <returns>Point</returns>
        private PointF GetCorrectLocationY(PointF originPointF)
        {
            var corectedPoint = originPointF;
            var deltaY = GetStartPoint().Y - ClientRectangle.Top;
            corectedPoint.Y = originPointF.Y - deltaY;
            return corectedPoint;
        }

        /// <summary>
        /// Correct point XY
        /// </summary>
        /// <param name="originPointF">Point</param>
        /// <returns>Point</returns>
        private PointF GetCorrectLocation(PointF originPointF)
        {
            // The Y flip uses client pixels, the zoom is then divided out, and only then is the
            // start point subtracted, so the start point is taken in unzoomed units; e.g. client
            // height 200, mouse (40, 50) and zoom 2 give (20, 75) before that offset.
            PointF realOriginalPoint = new PointF(originPointF.X, originPointF.Y);
            realOriginalPoint = AxisOfYSymmetry(realOriginalPoint);
            realOriginalPoint.X = realOriginalPoint.X / ZoomShape;
            realOriginalPoint.Y = realOriginalPoint.Y / ZoomShape;
            realOriginalPoint = GetCorrectLocationY(realOriginalPoint);
            realOriginalPoint = GetCorrectLocationX(realOriginalPoint);
            return realOriginalPoint;
        }
    }
}
