/*
 * Keeps a line shape, stored as PointStart and PointEnd in unzoomed units, in sync with the
 * control that shows it and with the valShape strings pnt1, pnt2 and rect. GetStartPointLayer and
 * InitLine place and size the control over the line's bounding box, widened by room for the edit
 * handles and padding. OnMouseMove routes a left-button drag to one of two paths. ResizeLine moves
 * whichever endpoint owns the dragged handle. ChangePointFWhenMove shifts both endpoints. After
 * either path, the same deltas are written into valShape, whose Y axis runs opposite to the
 * screen's. The parent must be a Panel, because its scroll offset is read on every coordinate
 * conversion.
 */
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Utils.Shape;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DocDrive_Windows.CustomControl.Shape
{
    /// <summary>
    /// Base for line object.
    /// </summary>
    internal class LineBase : ShapeBase
    {
        /// <summary>
        /// Init line
        /// </summary>
        public void InitLine()
        {
            //** Point to set for location of line **/
            Location = Point.Round(GetStartPointLayer());
            //** Point to set to size of line **/
            Size = Size.Round(new SizeF(
                Math.Abs(PointEnd.X - PointStart.X) * ZoomShape + sizeEditPoint * 2 + PaddingHorizontal * 2,
                Math.Abs(PointEnd.Y - PointStart.Y) * ZoomShape + sizeEditPoint * 2 + PaddingVertical * 2));
        }

        /***
         * Calculate point Of line
         * return a point M(left ,top) in layer
         */

        protected PointF GetStartPointLayer()
        {
            // The left edge is the smaller X scaled by zoom, then shifted by margin and scroll and
            // pulled back by handle size and padding so the handle fits inside the control. For
            // example, X values 10 and 50 at zoom 2, MarginLeft 5, sizeEditPoint 4,
            // PaddingHorizontal 3 and scroll 0 give 20 + 5 - 4 - 3 = 18.
            var left = Math.Min(PointStart.X, PointEnd.X) * ZoomShape + MarginLeft - sizeEditPoint + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.X - PaddingHorizontal;
            var top = Math.Min(PointStart.Y, PointEnd.Y) * ZoomShape + MarginTop - sizeEditPoint + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.Y - PaddingVertical;
            return new PointF(left, top);
        }

        /// <summary>
        /// Overide from shape

        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A left drag on a resize handle re-evaluates the cursor without letting it turn into
            // the move cursor. This keeps the grab on a handle from switching into a move partway
            // through the drag.
            if (e.Button == MouseButtons.Left && _resizeKind != RESIZE_SHAPE.UNKNOW && _resizeKind != RESIZE_SHAPE.MOVE && Cursor != Cursors.SizeAll)
            {
                //** Bug draw resize **/
                if (_resizeKind != RESIZE_SHAPE.UNKNOW)
                {
                    var cursor = ChangeCursorInRect(e, false);
                    if (cursor != Cursors.SizeAll)
                    {
                        Cursor = cursor;
                    }
                }
            }
            //** Bug draw resize **/
            if (e.Button == MouseButtons.None || isPan)
            {
                // With no button held, or right after panning, the cursor follows what lies under
                // the mouse. Clearing isPan makes that refresh happen once.
                Cursor = ChangeCursorInRect(e);
                isPan = false;
            }

            // The resize path takes the endpoints before and after ResizeLine and passes the
            // difference to valShape. The return stops the move path from also running on the same
            // event.
            if (Cursor != Cursors.SizeAll && Cursor != Cursors.IBeam && _resizeKind != RESIZE_SHAPE.UNKNOW && e.Button == MouseButtons.Left)
            {
                var oldStart = PointStart;
                var oldEnd = PointEnd;
                ResizeLine(this, e, _resizeKind);
                UpdatePointStartPoint(oldStart, PointStart);
                UpdatePointEndPoint(oldEnd, PointEnd);
                return;
            }

            // The move path lets the base class move the control, then turns the change in bounds
            // into an endpoint shift.
            if (Cursor == Cursors.SizeAll && _resizeKind == RESIZE_SHAPE.MOVE && e.Button == MouseButtons.Left)
            {
                //** Lưu lại location bắt đầu **/
                var oldBounds = (RectangleF)Bounds;
                base.OnMouseMove(e);
                ChangePointFWhenMove(oldBounds, Bounds);
            }
        }

        /**
           * Update PointStart
           * **/
        private void UpdatePointStartPoint(PointF oldPoint, PointF newPoint)
        {
            // pnt1 is parsed anew from its string each time, so valShape stays the only source for
            // the file coordinates.
            var prePoint1 = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            //** Tính độ dài khi resize **/
            var heightChange = (oldPoint.X - newPoint.X) / ZoomShape;

            // heightChange holds the X delta and widthChange the Y delta, both as old minus new
            // and divided by zoom so they are in file units.
            var widthChange = (oldPoint.Y - newPoint.Y) / ZoomShape;

            // When the start point did not move, the strings are left untouched.
            if (heightChange == 0 && widthChange == 0)
            {
                return;
            }

            // X takes the screen movement directly, while Y is applied with the opposite sign. For
            // example, screen deltas of +2 X and +5 Y at zoom 1 move pnt1 by +2 X and -5 Y.
            var pointInFile = new PointF(prePoint1.X - heightChange, prePoint1.Y + widthChange);
            valShape.pnt1 = ShapeUtils.ConvertPointFtoString(pointInFile);

            var prePoint2 = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            // rect is rebuilt as the bounding box of the new pnt1 and the stored pnt2, giving min
            // corner and absolute size.
            valShape.rect = ShapeUtils.ConvertRectFtoString(new RectangleF(
                new PointF(pointInFile.X < prePoint2.X ? pointInFile.X : prePoint2.X, pointInFile.Y < prePoint2.Y ? pointInFile.Y : prePoint2.Y),
                new SizeF(Math.Abs(prePoint2.X - pointInFile.X), Math.Abs(pointInFile.Y - prePoint2.Y))));
        }

        /**
           * Update PointEnd
           * **/
        private void UpdatePointEndPoint(PointF oldPoint, PointF newPoint)
        {
            var prePoint2 = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            //** Tính độ dài khi resize **/
            var heightChange = (oldPoint.X - newPoint.X) / ZoomShape;

            // This mirrors UpdatePointStartPoint, but writes pnt2 and keeps pnt1 fixed.
            var widthChange = (oldPoint.Y - newPoint.Y) / ZoomShape;

            if (heightChange == 0 && widthChange == 0)
            {
                return;
            }

            // As for the start point, the Y movement is applied to the file coordinate with its
            // sign flipped.
            var pointInFile = new PointF(prePoint2.X - heightChange, prePoint2.Y + widthChange);
            valShape.pnt2 = ShapeUtils.ConvertPointFtoString(pointInFile);

            var prePoint1 = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            valShape.rect = ShapeUtils.ConvertRectFtoString(new RectangleF(
                new PointF(prePoint1.X < pointInFile.X ? prePoint1.X : pointInFile.X, prePoint1.Y < pointInFile.Y ? prePoint1.Y : pointInFile.Y),
                new SizeF(Math.Abs(pointInFile.X - prePoint1.X), Math.Abs(pointInFile.Y - prePoint1.Y))));
        }

        /**
         * Update position of line when move
         * **/
        private void ChangePointFWhenMove(RectangleF oldBound, Rectangle newBound)
        {
            // Deltas are old minus new bounds over zoom, so subtracting them moves both points the
            // way the control moved. A move of 10 right and 4 down at zoom 2 shifts both points by
            // +5 X and +2 Y.
            var heighChange = (oldBound.Top - newBound.Top) / ZoomShape;
            var widthChange = (oldBound.Left - newBound.Left) / ZoomShape;
            //** Thay dổi pointStart và pointEnd **/
            PointStart = new PointF(PointStart.X - widthChange, PointStart.Y - heighChange);
            PointEnd = new PointF(PointEnd.X - widthChange, PointEnd.Y - heighChange);

            var prePoint1 = ShapeUtils.ConvertStringToPointF(valShape.pnt1);
            var prePoint2 = ShapeUtils.ConvertStringToPointF(valShape.pnt2);

            // In file coordinates the Y delta is added rather than subtracted, so the same move
            // lowers the stored Y by 2.
            var newPoint1 = new PointF(prePoint1.X - widthChange, prePoint1.Y + heighChange);
            var newPoint2 = new PointF(prePoint2.X - widthChange, prePoint2.Y + heighChange);

            valShape.pnt1 = ShapeUtils.ConvertPointFtoString(newPoint1);
            valShape.pnt2 = ShapeUtils.ConvertPointFtoString(newPoint2);

            valShape.rect = ShapeUtils.ConvertRectFtoString(new RectangleF(
                new PointF(newPoint1.X < newPoint2.X ? newPoint1.X : newPoint2.X, newPoint1.Y < newPoint2.Y ? newPoint1.Y : newPoint2.Y),
                new SizeF(Math.Abs(newPoint2.X - newPoint1.X), Math.Abs(newPoint2.Y - newPoint1.Y))));
        }

        /**
        * Calculate point of point star of line
        * return a point 
        */

        protected PointF GetStartPointOfLine()
        {
            // This maps the start point into the control's own coordinates. For the endpoint at
            // the left edge the result equals sizeEditPoint plus PaddingHorizontal. With the
            // numbers above that is 20 - 18 + 5 = 7.
            return new PointF(PointStart.X * ZoomShape - Location.X + MarginLeft + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.X,
                PointStart.Y * ZoomShape - Location.Y + MarginTop + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.Y);
        }

        /**
      * Calculate point of point end of line
      * return a point 
      */
        protected PointF GetEndPointfOfLine()
        {
            return new PointF(PointEnd.X * ZoomShape - Location.X + MarginLeft + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.X,
                PointEnd.Y * ZoomShape - Location.Y + MarginTop + ((System.Windows.Forms.Panel)Parent).AutoScrollPosition.Y);
        }

        /**********
        * Draw 2 point for edit line
        * 
        * ****/
        protected void DrawEditPointForLine(Graphics g)
        {
            var pointStartOfLine = GetStartPointOfLine();
            var pointEndOfLine = GetEndPointfOfLine();

            // Each handle is tagged with the side on which its endpoint lies relative to the other
            // endpoint. That tag is the resize kind the handle reports.
            var direction = CheckLocationOfPointF(pointStartOfLine, pointEndOfLine);

            DrawEditPoint(g, pointStartOfLine, direction);

            direction = CheckLocationOfPointF(pointEndOfLine, pointStartOfLine);

            DrawEditPoint(g, pointEndOfLine, direction);
        }

        /**
         * Check location of another point so with base point
         * Return point
         * ***/
        private RESIZE_SHAPE CheckLocationOfPointF(PointF basePointF, PointF anotherPointF)
        {
            // Y grows downward here, so a base point with the larger Y is the bottom one. Start
            // (50,5) against end (10,20) gives TOPRIGHT. When the two points coincide the result
            // is BOTTOMCENTER.
            if (basePointF.X > anotherPointF.X)
            {
                if (basePointF.Y > anotherPointF.Y)
                {
                    return RESIZE_SHAPE.BOTTOMRIGHT;
                }
                else if (basePointF.Y < anotherPointF.Y)
                {
                    return RESIZE_SHAPE.TOPRIGHT;
                }
                else
                {
                    return RESIZE_SHAPE.RIGHT;
                }
            }
            else if (basePointF.X < anotherPointF.X)
            {
                if (basePointF.Y > anotherPointF.Y)
                {
                    return RESIZE_SHAPE.BOTTOMLEFT;
                }
                else if (basePointF.Y < anotherPointF.Y)
                {
                    return RESIZE_SHAPE.TOPLEFT;
                }
                else
                {
                    return RESIZE_SHAPE.LEFT;
                }
            }
            else
            {
                if (basePointF.Y < anotherPointF.Y)
                {
                    return RESIZE_SHAPE.TOPCENTER;
                }
                else
                {
                    return RESIZE_SHAPE.BOTTOMCENTER;
                }
            }
        }

        /** 
        *  Resize shape line.
        * **/
        private void ResizeLine(Control c, MouseEventArgs pointFMouse, RESIZE_SHAPE resizeShape)
        {
            // ResizeShapeRect changes Bounds with false as its last flag. The shrink in width and
            // height is read back from the bounds before and after that call.
            var oldBound = (RectangleF)Bounds;
            ResizeShapeRect(c, pointFMouse, resizeShape, false);
            var newBound = (RectangleF)Bounds;
            //** Lấy độ dài width và height **/
            var heighChange = oldBound.Height - newBound.Height;
            var widthChange = oldBound.Width - newBound.Width;

            var pointStartTmp = GetStartPointOfLine();
            var pointEndTmp = GetEndPointfOfLine();

            Console.WriteLine("heightChange " + heighChange + " widthChange " + widthChange);

            //** Thay đổi start point **/
            if (CheckLocationOfPointF(PointStart, PointEnd) == resizeShape)
            {
                PointStart = ChangePointF(PointStart, heighChange, widthChange, resizeShape);
                // _resizeKind is recomputed after the move. If the dragged endpoint crosses past
                // the other one, later drag events then use the new side.
                _resizeKind = CheckLocationOfPointF(PointStart, PointEnd);
            }
            else if (CheckLocationOfPointF(PointEnd, PointStart) == resizeShape)
            {
                PointEnd = ChangePointF(PointEnd, heighChange, widthChange, resizeShape);
                _resizeKind = CheckLocationOfPointF(PointEnd, PointStart);
            }
            //** Tính toán lại Location and Size rồi vẽ lại hình **/
            InitLine();
        }

        /*
        * Change keys of dictionary PointF
        * ***/
        private void UpdateKey(RESIZE_SHAPE keyOld, PointF valueOld, RESIZE_SHAPE keyNew, PointF valueNew)
        {
            // If keyNew is already present, its value is moved under keyOld before keyNew takes
            // valueNew. In that case keyOld must be absent, or Dictionary.Add throws.
            var valueTmp = PointF.Empty;
            if (listPointEditTemp.ContainsKey(keyNew))
            {
                valueTmp = listPointEditTemp[keyNew];
                listPointEditTemp.Remove(keyNew);
                listPointEditTemp.Add(keyOld, valueTmp);
            }
            listPointEditTemp.Add(keyNew, valueNew);
        }

        /** 
        * Change point auto when resize                   
        * **/
        private PointF ChangePointF(PointF oldPointF, float heightChange, float widthChange, RESIZE_SHAPE resizeShape)
        {
            //** Tạo ra point to return **/
            var newPointF = oldPointF;
            //** Chuyễn đổi từ heightChange và widthChange ra bỏ phóng thực tế. **/
            widthChange = widthChange / ZoomShape;
            // The change values are old minus new bounds, so they are positive when the control
            // shrank. They are scaled back to unzoomed units before being applied.
            heightChange = heightChange / ZoomShape;
            switch (resizeShape)
            {
                // The moving side follows the shrink inward. For example, a top-left handle whose
                // bounds shrink by 6 by 4 at zoom 2 moves (10,20) to (13,22).
                case RESIZE_SHAPE.TOPLEFT:
                    newPointF = new PointF(newPointF.X + widthChange, newPointF.Y + heightChange);
                    break;

                case RESIZE_SHAPE.TOPRIGHT:
                    newPointF = new PointF(newPointF.X - widthChange, newPointF.Y + heightChange);
                    break;

                case RESIZE_SHAPE.BOTTOMLEFT:
                    newPointF = new PointF(newPointF.X + widthChange, newPointF.Y - heightChange);
                    break;

                case RESIZE_SHAPE.BOTTOMRIGHT:
                    newPointF = new PointF(newPointF.X - widthChange, newPointF.Y - heightChange);
                    break;

                case RESIZE_SHAPE.LEFT:
                    newPointF = new PointF(newPointF.X + widthChange, newPointF.Y);
                    break;

                case RESIZE_SHAPE.RIGHT:
                    newPointF = new PointF(newPointF.X - widthChange, newPointF.Y);
                    break;

                case RESIZE_SHAPE.TOPCENTER:
                    newPointF = new PointF(newPointF.X, newPointF.Y + heightChange);
                    break;

                case RESIZE_SHAPE.BOTTOMCENTER:
                    newPointF = new PointF(newPointF.X, newPointF.Y - heightChange);
                    break;
            }

            // Any kind not listed, such as MOVE, returns the point unchanged.
            return newPointF;
        }
    }
}
