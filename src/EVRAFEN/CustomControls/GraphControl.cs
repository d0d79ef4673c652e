/*
 * Draws an x/y line chart in a Windows Forms control: the caller fills the public range, tick,
 * label, point-array and threshold fields, and OnPaint rebuilds the whole layout from
 * ClientRectangle on every paint. The client area is split into a plot rectangle, a left strip for
 * the Y label and tick text, and a bottom strip for the X label and tick text. Data values become
 * pixels through one scale per axis and an origin at the plot's bottom-left corner, with Y flipped
 * so larger values sit higher. Two point series and two horizontal threshold lines are drawn in
 * fixed colours. Assigning the fields triggers no repaint by itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace EVRAFEN {
    public class GraphControl : System.Windows.Forms.Control {
        public string XLabelText;
        public string YLabelText;
        /// <summary>
        /// XMax must differ from XMin, and YMax from YMin, because OnPaint divides the plot size by
        /// these differences to get pixels per unit.
        /// </summary>
        public double XMin;
        public double XMax;
        public double YMin;
        public double YMax;
        /// <summary>
        /// Step between ticks; it must be greater than zero or the tick loops in OnPaint never pass
        /// XMax or YMax.
        /// </summary>
        public double XTickDistance;
        public double YTickDistance;
        /// <summary>
        /// The first tick is offset from the axis minimum by the fractional part of (anchor − min)
        /// / distance; with the defaults (anchor 0, min 0, distance 0.5) that part is 0, giving
        /// ticks at 0, 0.5 and 1.
        /// </summary>
        public double XTickAnchor;
        public double YTickAnchor;
        /// <summary>
        /// Blue series; a segment is added only between neighbouring entries that are both
        /// non-null, and nothing clips points that fall outside the X/Y range.
        /// </summary>
        public GraphPoint[] points;
        public GraphPoint[] points1;
        /// <summary>
        /// Y value of the red horizontal line, drawn on every paint, so it shows at 0.0 unless set.
        /// </summary>
        public double threshold;
        public double threshold1;

        private System.Windows.Forms.BorderStyle borderStyle;
        private System.ComponentModel.IContainer components;

        public class GraphPoint {
            public double X;
            public double Y;

            /// <summary>
            /// Builds a separate point holding the same X and Y as other.
            /// </summary>
            public GraphPoint(ref GraphPoint other)
            {
                X = other.X;
                Y = other.Y;
            }

            public GraphPoint()
            {
                X = 0.0;
                Y = 0.0;
            }
            public GraphPoint(double x, double y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// Defaults give a unit square with ticks at 0, 0.5 and 1 on both axes.
        /// </summary>
        public GraphControl()
        {
            InitializeComponent();
            XMin = 0;
            XMax = 1;
            YMin = 0;
            YMax = 1;
            XTickDistance = 0.5;
            YTickDistance = 0.5;
            XTickAnchor = 0;
            YTickAnchor = 0;
        }

        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                borderStyle = value;
                // UpdateStyles makes Windows Forms re-read CreateParams, so the new border reaches
                // the existing window handle.
                UpdateStyles();
            }
        }

        /// <summary>
        /// Fixed3D adds the client-edge extended style and FixedSingle the plain border style; None
        /// adds neither.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parentParams = base.CreateParams;
                if (borderStyle == System.Windows.Forms.BorderStyle.Fixed3D)
                {
                    parentParams.ExStyle |= Win32Wrap.WS_EX_CLIENTEDGE;
                }
                if (borderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                {
                    parentParams.Style |= Win32Wrap.WS_BORDER;
                }

                return parentParams;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            g.FillRectangle(new SolidBrush(Color.FromKnownColor(KnownColor.Window)), this.ClientRectangle);

            Rectangle graphRectangle = new Rectangle();
            Rectangle leftRectangle;
            Rectangle bottomRectangle;
            double xScale;
            double yScale;
            int xOrigin;
            int yOrigin;
            double dpiScale;
            float fontSize;
            Font font;

            // Example for a 640×480 client: the plot starts at (120, 30) and is 480×360, so the
            // left strip is 120 wide from x = 0 and the bottom strip spans y 390 to 480. All sizes
            // use integer division.
            graphRectangle.X = ClientRectangle.X + 3 * ClientRectangle.Width / 16;
            graphRectangle.Y = ClientRectangle.Y + ClientRectangle.Height / 16;
            graphRectangle.Size = new Size(3 * ClientRectangle.Width / 4, 3 * ClientRectangle.Height / 4);

            leftRectangle = new Rectangle();
            leftRectangle.X = ClientRectangle.Left;
            leftRectangle.Y = graphRectangle.Top;
            leftRectangle.Size = new Size(graphRectangle.Left - ClientRectangle.Left,
                                          graphRectangle.Height);

            bottomRectangle = new Rectangle();
            bottomRectangle.X = graphRectangle.Left;
            bottomRectangle.Y = graphRectangle.Bottom;
            bottomRectangle.Size = new Size(graphRectangle.Width,
                                         ClientRectangle.Bottom - graphRectangle.Bottom);

            // Pixels per data unit; for the 480-wide plot and range 0..1 this is 480.
            xScale = graphRectangle.Width / (XMax - XMin);
            yScale = graphRectangle.Height / (YMax - YMin);

            xOrigin = graphRectangle.Left;
            yOrigin = graphRectangle.Bottom;

            // axis labels
            dpiScale = 72.0 / g.DpiY;
            // Height/16 is integer pixels, and dpiScale turns them into points: 480/16 = 30 px ×
            // 72/96 = 22.5 pt at 96 DPI, with a 6 pt minimum.
            fontSize = (float)Math.Max(ClientRectangle.Height / 16 * dpiScale, 6.0);
            font = new Font(FontFamily.GenericSansSerif, fontSize);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            if (XLabelText != null) {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                // Centred under the plot, one font height above the bottom of the control.
                g.DrawString(XLabelText, font, Brushes.Black, bottomRectangle.X + bottomRectangle.Width / 2, bottomRectangle.Bottom - font.Height, sf);
            }
            if (YLabelText != null) {
                StringFormat sf = new StringFormat(StringFormatFlags.DirectionVertical);
                sf.Alignment = StringAlignment.Center;
                // Written vertically, centred on the plot's height at the control's left edge.
                g.DrawString(YLabelText, font, Brushes.Black, leftRectangle.X, leftRectangle.Y + leftRectangle.Height / 2, sf);
            }

            // Tick labels use half the height: 480/32 = 15 px → 11.25 pt at 96 DPI.
            fontSize = (float)Math.Max(ClientRectangle.Height / 32 * dpiScale, 6.0);
            font = new Font(FontFamily.GenericSansSerif, fontSize);

            Pen axisPen = new Pen(Color.Black);

            // X axis
            g.DrawLine(axisPen, bottomRectangle.Left, bottomRectangle.Top, bottomRectangle.Right, bottomRectangle.Top);
            int xTickLength = ClientRectangle.Width / 64;
            double n = (XTickAnchor - XMin) / XTickDistance - Math.Floor((XTickAnchor - XMin) / XTickDistance);
            double i;
            for (i = XMin + n; i <= XMax; i += XTickDistance) {
                // Tick x = (i − XMin)·xScale + xOrigin, e.g. i = 0.5 → 0.5·480 + 120 = 360; the
                // tick hangs down by Width/64.
                g.DrawLine(axisPen, (int)((i - XMin) * xScale + xOrigin), bottomRectangle.Top, (int)((i - XMin) * xScale + xOrigin), bottomRectangle.Top + xTickLength);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                // The default double text format is used, so labels show as many digits as the
                // running sum holds.
                string formatString = String.Format("{0}", i);
                g.DrawString(formatString, font, Brushes.Black, (int)((i - XMin) * xScale + xOrigin), bottomRectangle.Top + xTickLength + 5, sf);
            }

            // Y axis
            g.DrawLine(axisPen, leftRectangle.Right, leftRectangle.Top, leftRectangle.Right, leftRectangle.Bottom);
            int yTickLength = ClientRectangle.Height / 64;
            n = (YTickAnchor - YMin) / YTickDistance - Math.Floor((YTickAnchor - YMin) / YTickDistance);
            for (i = YMin + n; i <= YMax; i += YTickDistance) {
                // Tick y = yOrigin − (i − YMin)·yScale, e.g. i = 0.5 → 390 − 0.5·360 = 210; the
                // tick points left from the plot edge by Height/64.
                g.DrawLine(axisPen, leftRectangle.Right - yTickLength, (int)(yOrigin - (i - YMin) * yScale), leftRectangle.Right, (int)(yOrigin - (i - YMin) * yScale));
                StringFormat sf = new StringFormat();
                // Right-aligned and vertically centred on the tick, 5 px left of the axis.
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;
                string formatString = String.Format("{0}", i);
                g.DrawString(formatString, font, Brushes.Black, leftRectangle.Right - 5, (int)(yOrigin - (i - YMin) * yScale), sf);
            }

            if (points != null) {
                Pen pen = new Pen(new SolidBrush(Color.FromArgb(255, 0, 0, 255)));
                pen.Width = 2.0F;

                GraphicsPath graphPath = new GraphicsPath();
                graphPath.StartFigure();
                {
                    // Points use the same mapping as the ticks, so with the example layout (1, 1)
                    // lands at the plot's top-right corner (600, 30).
                    int len = points.Length;
                    for (int index = 1; index < len; index++) {
                        if ((points[index - 1] != null) && (points[index] != null)) {
                            Point from = new Point(
                                (int)((points[index - 1].X - XMin) * xScale + xOrigin),
                                (int)(yOrigin - (points[index - 1].Y - YMin) * yScale));
                            Point to = new Point(
                                (int)((points[index].X - XMin) * xScale + xOrigin),
                                (int)(yOrigin - (points[index].Y - YMin) * yScale));
                            graphPath.AddLine(from, to);
                        }
                    }
                }
                // displays the whole set of lines at once
                g.DrawPath(pen, graphPath);
            }
            // Green series, built exactly like the blue one from points1.
            if (points1 != null) {
                Pen pen = new Pen(new SolidBrush(Color.FromArgb(255, 0, 255, 0)));
                pen.Width = 2.0F;

                GraphicsPath graphPath = new GraphicsPath();
                graphPath.StartFigure();
                {
                    int len = points1.Length;
                    for (int index = 1; index < len; index++) {
                        if ((points1[index - 1] != null) && (points1[index] != null)) {
                            Point from = new Point(
                                (int)((points1[index - 1].X - XMin) * xScale + xOrigin),
                                (int)(yOrigin - (points1[index - 1].Y - YMin) * yScale));
                            Point to = new Point(
                                (int)((points1[index].X - XMin) * xScale + xOrigin),
                                (int)(yOrigin - (points1[index].Y - YMin) * yScale));
                            graphPath.AddLine(from, to);
                        }
                    }
                }
                // displays the whole set of lines at once
                g.DrawPath(pen, graphPath);
            }

            // draw threshold line
            {
                Pen pen = new Pen(new SolidBrush(Color.FromArgb(255, 255, 0, 0)));
                pen.Width = 1.0F;
                // For threshold 0.25 in the example layout, y = 390 − 0.25·360 = 300; the line
                // runs the plot's full width, x 120 to 600.
                int threshold_line_y = (int)(yOrigin - (threshold - YMin) * yScale);
                g.DrawLine(pen, xOrigin, threshold_line_y, (int)((XMax - XMin) * xScale + xOrigin), threshold_line_y);
            }
            // draw threshold1 line
            {
                Pen pen = new Pen(new SolidBrush(Color.FromArgb(255, 255, 0, 255)));
                pen.Width = 1.0F;
                // Magenta line for threshold1, placed the same way.
                int threshold_line_y = (int)(yOrigin - (threshold1 - YMin) * yScale);
                g.DrawLine(pen, xOrigin, threshold_line_y, (int)((XMax - XMin) * xScale + xOrigin), threshold_line_y);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container created in InitializeComponent is released only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
