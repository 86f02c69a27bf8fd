// Stands in for the charting component (namespace SimpleCharting) used by GOMainBetaForm and
// RunMSForm: a small line chart control that lays out, paints and prints its own axes and charts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SimpleCharting
{
    public enum BorderStyleType { None, Line }

    public enum LegendOptionType { NoLegend, AllAboveData, AllTogether, TileLegend }

    public enum CoordinateSystemType { Cartesian, CARTESIAN = Cartesian }

    public enum ChartType { Line, LINE_CHART = Line }

    public enum MarkerStyleType { Square, Triangular, STAR }

    public enum ScalingAlgorithmType { SMART_WIDE_ALGORITHM }

    /// <summary>One axis of the coordinate system: labels and marks split StartValue..EndValue into that many intervals.</summary>
    public class Axis
    {
        public string Title { get; set; } = "";
        public string LabelTextFormat { get; set; } = "";
        public int LabelNumber { get; set; } = 5;
        public int MarkNumber { get; set; } = 5;
        public double StartValue { get; set; }
        public double EndValue { get; set; } = 1;
        internal ScalingAlgorithmType? Scaling;
    }

    /// <summary>Points (series 0 = x, series 1 = y) joined by a line, drawn once ReadyToPaint.</summary>
    public class LineChart
    {
        internal readonly double[][] Data;

        internal LineChart(int points)
        {
            Data = new[] { new double[points], new double[points] };
        }

        public Pen LinePen { get; set; } = new Pen(Color.Black);
        public bool HideLine { get; set; }
        public int DataMarkerSize { get; set; } = 2;
        public MarkerStyleType DataMarkerStyle { get; set; }
        /// <summary>Data labels show "x, y" when true, only y when false.</summary>
        public bool DataLabelShowX { get; set; } = true;
        public bool ReadyToPaint { get; set; }

        public void SetData(int series, int index, double value)
        {
            Data[series][index] = value;
        }
    }

    /// <summary>Widens an axis range to round values.</summary>
    public static class ScaleUtility
    {
        /// <summary>Sets min and max to cover first, last, min and max, rounded outward at the third significant digit of the span.</summary>
        public static void SetAxisRange(double first, double last, ref double min, ref double max)
        {
            double lo = Math.Min(Math.Min(first, last), Math.Min(min, max));
            double hi = Math.Max(Math.Max(first, last), Math.Max(min, max));
            if (hi == lo)
            {
                double half = lo == 0 ? 1 : Math.Abs(lo) / 2;
                lo -= half;
                hi += half;
            }
            double unit = Math.Pow(10, Math.Floor(Math.Log10(hi - lo)) - 2);
            min = Math.Floor(lo / unit) * unit;
            max = Math.Ceiling(hi / unit) * unit;
        }
    }

    public class SChart : UserControl
    {
        private Axis[] axes;
        private readonly List<LineChart> charts = new List<LineChart>();

        public SChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public new BorderStyleType BorderStyle { get; set; }
        public int DisplayLegendsPerRow { get; set; } = 2;
        public LegendOptionType LegendOption { get; set; }
        public LegendOptionType PrinterLegendOption { get; set; }
        public Font LegendTextFont { get; set; } = Control.DefaultFont;
        /// <summary>Start of the auto-scaled y axis (points below are clipped); 1E30 means none.</summary>
        public double MinPlotValue { get; set; } = 1E30;
        /// <summary>When true the auto-scaled y axis starts at YAxisMinValue.</summary>
        public bool YAxisMinFixed { get; set; }
        public double YAxisMinValue { get; set; }
        public bool ShowDataLabel { get; set; }
        public string Title { get; set; } = "";
        public string SubTitle { get; set; } = "";
        public Color TitleColor { get; set; }
        public float ZoomRate { get; set; } = 1;
        public float ZoomRateMultiplier { get; set; } = 1;

        public bool EnableContextMenu
        {
            get { return ContextMenuStrip != null; }
            set
            {
                ContextMenuStrip = null;
                if (value)
                {
                    ContextMenuStrip = new ContextMenuStrip();
                    ContextMenuStrip.Items.Add("Print", null, (s, e) => Print());
                }
            }
        }

        /// <summary>Creates the axes (dimensions 0 = x, 1 = y), each with a secondary twin that is kept but not drawn.</summary>
        public void CreateCoordinateSystem(CoordinateSystemType type, int dimensions)
        {
            axes = new Axis[dimensions * 2];
            for (int i = 0; i < axes.Length; i++)
                axes[i] = new Axis();
        }

        public Axis GetAxis(int axis, bool secondary)
        {
            return axes[axis * 2 + (secondary ? 1 : 0)];
        }

        public void SetAxisScalingAlgorithm(int axis, bool secondary, ScalingAlgorithmType algorithm)
        {
            GetAxis(axis, secondary).Scaling = algorithm;
        }

        public LineChart CreateChart(ChartType type, int points)
        {
            LineChart chart = new LineChart(points);
            charts.Add(chart);
            return chart;
        }

        /// <summary>
        /// Fits each axis with a scaling algorithm to the data of the charts ready to paint (widened
        /// by a tenth each side, then rounded); the y start is held by YAxisMinFixed or MinPlotValue.
        /// Every axis is left with EndValue different from StartValue.
        /// </summary>
        public void AutoSetup()
        {
            if (axes == null)
                return;
            for (int i = 0; i < axes.Length; i++)
            {
                Axis a = axes[i];
                int series = i / 2;
                double lo = double.MaxValue, hi = double.MinValue;
                foreach (LineChart c in charts)
                    if (c.ReadyToPaint && series < c.Data.Length)
                        foreach (double v in c.Data[series])
                        {
                            lo = Math.Min(lo, v);
                            hi = Math.Max(hi, v);
                        }
                if (a.Scaling != null && lo <= hi)
                {
                    double pad = (hi - lo) / 10;
                    lo -= pad;
                    hi += pad;
                    ScaleUtility.SetAxisRange(lo, hi, ref lo, ref hi);
                    if (series == 1 && YAxisMinFixed)
                        lo = YAxisMinValue;
                    else if (series == 1 && MinPlotValue != 1E30)
                        lo = MinPlotValue;
                    if (hi <= lo)
                        hi = lo + Math.Max(Math.Abs(lo), 1);
                    a.StartValue = lo;
                    a.EndValue = hi;
                }
                if (a.EndValue == a.StartValue)
                    a.EndValue = a.StartValue + 1;
            }
        }

        /// <summary>Removes the coordinate system, the charts and the titles.</summary>
        public void Clear()
        {
            axes = null;
            charts.Clear();
            Title = "";
            SubTitle = "";
        }

        public void Repaint()
        {
            Invalidate();
        }

        /// <summary>Prints the chart on one page after the print dialog, with PrinterLegendOption; a missing printer is reported.</summary>
        public void Print()
        {
            using (PrintDocument doc = new PrintDocument())
            using (PrintDialog dialog = new PrintDialog())
            {
                doc.PrintPage += (s, e) => Draw(e.Graphics, e.MarginBounds, PrinterLegendOption, 1);
                dialog.Document = doc;
                try
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        doc.Print();
                }
                catch (InvalidPrinterException e)
                {
                    MessageBox.Show(this, e.Message, Title);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle, LegendOption, ZoomRate * ZoomRateMultiplier);
        }

        private void Draw(Graphics g, Rectangle bounds, LegendOptionType legend, float zoom)
        {
            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                using (Pen pen = new Pen(ForeColor))
                using (Brush brush = new SolidBrush(ForeColor))
                using (Brush titleBrush = new SolidBrush(TitleColor.IsEmpty ? ForeColor : TitleColor))
                using (Font titleFont = new Font(Font.FontFamily, Font.Size + 3, FontStyle.Bold))
                using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center })
                {
                    if (BorderStyle == BorderStyleType.Line)
                        g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    g.TranslateTransform(bounds.X, bounds.Y);
                    g.ScaleTransform(zoom, zoom);
                    float w = bounds.Width / zoom, h = bounds.Height / zoom, fh = Font.GetHeight(g);
                    float top = 4;
                    for (int k = 0; k < 2; k++)
                    {
                        string text = k == 0 ? Title : SubTitle;
                        Font f = k == 0 ? titleFont : Font;
                        if (!string.IsNullOrEmpty(text))
                        {
                            float th = g.MeasureString(text, f).Height;
                            g.DrawString(text, f, titleBrush, new RectangleF(0, top, w, th), center);
                            top += th + 2;
                        }
                    }
                    if (axes == null)
                        return;
                    Axis x = axes[0], y = axes[2];
                    List<LineChart> shown = charts.FindAll(c => c.ReadyToPaint);
                    RectangleF p = RectangleF.FromLTRB(0, top + 8, w - 20, h - 2 * fh - 8);
                    if (legend != LegendOptionType.NoLegend && shown.Count > 0)
                        p = DrawLegend(g, shown, legend, p, brush);
                    float labelWidth = 0;
                    for (int i = 0; i <= y.LabelNumber; i++)
                        labelWidth = Math.Max(labelWidth, g.MeasureString(AxisValue(y, i, y.LabelNumber).ToString(y.LabelTextFormat), Font).Width);
                    p = RectangleF.FromLTRB(fh + labelWidth + 8, p.Top, p.Right, p.Bottom);
                    if (p.Width < 1 || p.Height < 1)
                        return;
                    g.DrawLine(pen, p.Left, p.Bottom, p.Right, p.Bottom);
                    g.DrawLine(pen, p.Left, p.Top, p.Left, p.Bottom);
                    for (int i = 0; i <= x.MarkNumber; i++)
                    {
                        float px = MapX(x, AxisValue(x, i, x.MarkNumber), p);
                        g.DrawLine(pen, px, p.Bottom, px, p.Bottom + 4);
                    }
                    for (int i = 0; i <= y.MarkNumber; i++)
                    {
                        float py = MapY(y, AxisValue(y, i, y.MarkNumber), p);
                        g.DrawLine(pen, p.Left - 4, py, p.Left, py);
                    }
                    for (int i = 0; i <= x.LabelNumber; i++)
                    {
                        double v = AxisValue(x, i, x.LabelNumber);
                        g.DrawString(v.ToString(x.LabelTextFormat), Font, brush, MapX(x, v, p), p.Bottom + 5, center);
                    }
                    using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
                        for (int i = 0; i <= y.LabelNumber; i++)
                        {
                            double v = AxisValue(y, i, y.LabelNumber);
                            g.DrawString(v.ToString(y.LabelTextFormat), Font, brush, p.Left - 5, MapY(y, v, p), right);
                        }
                    g.DrawString(x.Title, Font, brush, p.Left + p.Width / 2, p.Bottom + fh + 6, center);
                    GraphicsState rotated = g.Save();
                    g.TranslateTransform(2, p.Top + p.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(y.Title, Font, brush, 0, 0, center);
                    g.Restore(rotated);

                    g.SetClip(RectangleF.FromLTRB(p.Left - 8, p.Top - fh - 4, w, p.Bottom + 8));
                    foreach (LineChart c in shown)
                    {
                        int n = Math.Min(c.Data[0].Length, c.Data[1].Length);
                        PointF[] pts = new PointF[n];
                        for (int i = 0; i < n; i++)
                            pts[i] = new PointF(MapX(x, c.Data[0][i], p), MapY(y, c.Data[1][i], p));
                        if (!c.HideLine && n > 1)
                            g.DrawLines(c.LinePen, pts);
                        for (int i = 0; i < n; i++)
                        {
                            DrawMarker(g, c, pts[i]);
                            if (ShowDataLabel)
                            {
                                string label = c.Data[1][i].ToString(y.LabelTextFormat);
                                if (c.DataLabelShowX)
                                    label = c.Data[0][i].ToString(x.LabelTextFormat) + ", " + label;
                                g.DrawString(label, Font, brush, pts[i].X + 3, pts[i].Y - fh - 2);
                            }
                        }
                    }
                }
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>Draws one entry per chart ("Chart n": line sample, marker, text) and returns the plot area left over.</summary>
        private RectangleF DrawLegend(Graphics g, List<LineChart> shown, LegendOptionType legend, RectangleF p, Brush brush)
        {
            float rowHeight = LegendTextFont.GetHeight(g) + 4;
            float cellWidth = g.MeasureString("Chart " + shown.Count, LegendTextFont).Width + 36;
            int perRow = legend == LegendOptionType.AllTogether ? 1 : Math.Max(1, DisplayLegendsPerRow);
            int rows = (shown.Count + perRow - 1) / perRow;
            float left = p.Left + 40, top = p.Top;
            if (legend == LegendOptionType.AllAboveData)
                p = RectangleF.FromLTRB(p.Left, p.Top + rows * rowHeight + 4, p.Right, p.Bottom);
            else if (legend == LegendOptionType.TileLegend)
            {
                p = RectangleF.FromLTRB(p.Left, p.Top, p.Right, p.Bottom - rows * rowHeight);
                top = p.Bottom + 2 * Font.GetHeight(g) + 8;
            }
            else
            {
                left = p.Right - cellWidth;
                p = RectangleF.FromLTRB(p.Left, p.Top, left - 8, p.Bottom);
            }
            for (int i = 0; i < shown.Count; i++)
            {
                float ex = left + (i % perRow) * cellWidth, ey = top + (i / perRow) * rowHeight + rowHeight / 2;
                if (!shown[i].HideLine)
                    g.DrawLine(shown[i].LinePen, ex, ey, ex + 24, ey);
                DrawMarker(g, shown[i], new PointF(ex + 12, ey));
                g.DrawString("Chart " + (charts.IndexOf(shown[i]) + 1), LegendTextFont, brush, ex + 30, ey - rowHeight / 2 + 2);
            }
            return p;
        }

        private static void DrawMarker(Graphics g, LineChart c, PointF q)
        {
            float m = c.DataMarkerSize;
            using (Brush b = new SolidBrush(c.LinePen.Color))
            using (Pen pen = new Pen(c.LinePen.Color))
                switch (c.DataMarkerStyle)
                {
                    case MarkerStyleType.Triangular:
                        g.FillPolygon(b, new[] { new PointF(q.X - m, q.Y - m), new PointF(q.X + m, q.Y - m), new PointF(q.X, q.Y + m) });
                        break;
                    case MarkerStyleType.STAR:
                        g.DrawLine(pen, q.X - m, q.Y, q.X + m, q.Y);
                        g.DrawLine(pen, q.X, q.Y - m, q.X, q.Y + m);
                        g.DrawLine(pen, q.X - m * 0.7f, q.Y - m * 0.7f, q.X + m * 0.7f, q.Y + m * 0.7f);
                        g.DrawLine(pen, q.X - m * 0.7f, q.Y + m * 0.7f, q.X + m * 0.7f, q.Y - m * 0.7f);
                        break;
                    default:
                        g.FillRectangle(b, q.X - m, q.Y - m, 2 * m, 2 * m);
                        break;
                }
        }

        private static double AxisValue(Axis a, int i, int count)
        {
            return count <= 0 ? a.StartValue : a.StartValue + i * (a.EndValue - a.StartValue) / count;
        }

        private static float MapX(Axis a, double v, RectangleF p)
        {
            return p.Left + (float)((v - a.StartValue) / Span(a)) * p.Width;
        }

        private static float MapY(Axis a, double v, RectangleF p)
        {
            return p.Bottom - (float)((v - a.StartValue) / Span(a)) * p.Height;
        }

        private static double Span(Axis a)
        {
            return a.EndValue == a.StartValue ? 1 : a.EndValue - a.StartValue;
        }
    }
}
