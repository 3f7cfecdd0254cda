using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using Symbol;

namespace Tundra
{
    public class SignatureControl : System.Windows.Forms.Control
    {
        private Bitmap _bmp;
        private Graphics _graphics;
        private bool _collectPoints;

        /// <summary>
        /// Event is fired when signature has been updated.
        /// </summary>
        public event System.EventHandler SignatureUpdate;


        #region Properties
        //Holds the Pen color and size to draw lines
        private Pen _pen = new Pen(Color.Black, 2);

		/// <summary>
		/// Gets the lines that have been drawn
		/// </summary>
		public System.Collections.ArrayList Lines { get { return _lines; } }
		private System.Collections.ArrayList _lines = new System.Collections.ArrayList();

        //Stores all the points for the current line
        private ArrayList _points = new ArrayList();

        private Point _lastPoint = new Point(0, 0);

        #endregion


        public byte[] SignatureBits
        {
            get
            {
                return NorleRio.SignatureData.GetBytes(Width, Height, _lines);
            }
            set { }
        }

        public SignatureControl()
        {
        }

        public void DrawSignature(byte[] bits)
        {
            NorleRio.SignatureData data = new NorleRio.SignatureData(bits);
            ArrayList list = data.Lines;
            if (null == _bmp)
                InitMemoryBitmap();
            foreach (Point[] points in list)
            {
                _graphics.DrawLines(_pen, points);
            }

        }

        #region GDI OnPaint
        /// <summary>
        /// Control all painting requests through offscreen bitmap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Make sure we have a valid bitmap
            if (null == _bmp)
                InitMemoryBitmap();

            // Create a rectangle around the entire bitmap
            Rectangle sourceRectangle = new Rectangle(0, 0,
                _bmp.Width, _bmp.Height);

            e.Graphics.DrawImage(_bmp, this.ClientRectangle,
                sourceRectangle, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Ignore background painting
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // nothing to do
        }

        #endregion //GDI OnPaint

        #region Mouse events
        /// <summary>
        /// Start collecting lines on mouse down
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (!_collectPoints)
            {
                _collectPoints = true;
                _lastPoint.X = NorleRio.SIPControl.FactorX(e.X);
                _lastPoint.Y = NorleRio.SIPControl.FactorY(e.Y);

                //Clear the current points
                _points.Clear();

                //Add First point
                _points.Add(_lastPoint);
            }
        }

        /// <summary>
        /// End collecting lines, add the line to our current lines, and clean our points for the next line.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_collectPoints)
            {
                _collectPoints = false;

                //Convert arraylist to a point[]
                Point[] pts = new Point[_points.Count];
                for (int i = 0; i < _points.Count; i++)
                {
                    Point p = (Point)_points[i];
                    pts[i].X = p.X;
                    pts[i].Y = p.Y;
                }

                //Add our point array to our line collection
                _lines.Add(pts);

                //Clear our points in anticipation of a new set
                _points.Clear();
                RaiseSignatureUpdateEvent();
            }
        }

        /// <summary>
        /// Captures mouse moves by the user and draws the lines to an offscreen buffer
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_collectPoints)
            {
                if (e.X <= this.ClientRectangle.Width && 
                    e.X > 0 && 
                    e.Y <= this.ClientRectangle.Height &&
                    e.Y > 0)
                {
                    //Create a new point and set it's x and y value.
                    Point newPoint = new Point(NorleRio.SIPControl.FactorX(e.X), 
                        NorleRio.SIPControl.FactorY(e.Y));

                    //Test if the X or Y points are different.
                    //If so, then use them, otherwise, ignore...minimizing redraw of the same point
                    if (newPoint.X != _lastPoint.X || newPoint.Y != _lastPoint.Y)
                    {

                        //Add the point to our array list
                        _points.Add(newPoint);

                        //Draw line from previous point to current point
                        _graphics.DrawLine(_pen, _lastPoint.X, _lastPoint.Y, newPoint.X, newPoint.Y);

                        _lastPoint = newPoint;

                        //Update the display
                        Invalidate();
                    }
                }
            }
        }

        #endregion

        public void Clear()
        {
            _lines.Clear();
            InitMemoryBitmap();
            Invalidate();
        }


        private void InitMemoryBitmap()
        {
            if (_graphics != null) _graphics.Dispose();
            if (_bmp != null) _bmp.Dispose();
            _bmp = Global.LoadImage("sign_here.png");
            _graphics = Graphics.FromImage(_bmp);
            using (Pen border = new Pen(Color.Black, 2))
                _graphics.DrawRectangle(border, new Rectangle(0, 0, _bmp.Width - 1, _bmp.Height - 1));
        }

        /// <summary>
        /// Signature was updated and the event needs to be fired.
        /// </summary>
        private void RaiseSignatureUpdateEvent()
        {
            if (SignatureUpdate != null)
                SignatureUpdate(this, EventArgs.Empty);
        }
    }
}
