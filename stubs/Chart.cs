// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono build is a skeleton
// that throws NotImplementedException. A plain line chart: the title, a Y axis with grid lines and
// labels, an X axis of indexed points with their labels within the zoom, the series with markers
// and point labels, and horizontal strip lines; HitTest and PixelPositionToValue use the scale of
// the painting. Only the members that NoiseMeasureForm and its designer use.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Line }
    public enum ChartValueType { String }
    public enum MarkerStyle { None, Circle, Star4 }
    public enum ChartDashStyle { Solid, Dash }
    public enum ChartHatchStyle { None, DashedHorizontal }
    public enum DateTimeIntervalType { Number }
    public enum ChartElementType { Nothing, DataPoint, DataPointLabel, Axis }

    public class Title
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public double Interval { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class TickMark
    {
        public bool Enabled { get; set; }
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
    }

    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public string Text { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Gray;
        public ChartHatchStyle BackHatchStyle { get; set; }
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    }

    public class AxisScaleView
    {
        private readonly Axis axis;
        private double zoomFrom = double.NaN, zoomTo = double.NaN;

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
        }

        public DateTimeIntervalType SizeType { get; set; }
        public double ViewMinimum { get { return double.IsNaN(zoomFrom) ? axis.fullMinimum() : zoomFrom; } }
        public double ViewMaximum { get { return double.IsNaN(zoomTo) ? axis.fullMaximum() : zoomTo; } }

        public void Zoom(double viewStart, double viewEnd)
        {
            zoomFrom = viewStart;
            zoomTo = viewEnd;
        }

        public void ZoomReset()
        {
            zoomFrom = zoomTo = double.NaN;
        }
    }

    public class Axis
    {
        internal readonly ChartArea area;
        internal readonly bool isX;

        internal Axis(ChartArea area, bool isX)
        {
            this.area = area;
            this.isX = isX;
            ScaleView = new AxisScaleView(this);
        }

        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double Interval { get; set; }
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8f);
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MinorTickMark { get; } = new TickMark();
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Collection<StripLine> StripLines { get; } = new Collection<StripLine>();
        public AxisScaleView ScaleView { get; }

        /// <summary>
        /// The X axis is indexed: point i stands at i + 1
        /// </summary>
        internal double fullMinimum()
        {
            return double.IsNaN(Minimum) ? 0 : Minimum;
        }

        /// <summary>
        /// An unset Y bound gives 0 for the minimum and the minimum plus 1 for the maximum,
        /// whatever the data, and an unset X maximum only counts points; the real chart scales
        /// unset bounds to the data.
        /// </summary>
        internal double fullMaximum()
        {
            if (!double.IsNaN(Maximum))
            {
                return Maximum;
            }
            int points = 0;
            if (isX && area.chart != null)
            {
                foreach (Series series in area.chart.Series)
                {
                    points = Math.Max(points, series.Points.Count);
                }
            }
            return fullMinimum() + points + 1;
        }

        public double PixelPositionToValue(double position)
        {
            Rectangle plot = area.chart.plotRectangle();
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            if (isX)
            {
                return min + (position - plot.Left) * (max - min) / plot.Width;
            }
            return max - (position - plot.Top) * (max - min) / plot.Height;
        }

        internal float valueToPixel(double value)
        {
            Rectangle plot = area.chart.plotRectangle();
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            if (max <= min)
            {
                max = min + 1;
            }
            if (isX)
            {
                return (float)(plot.Left + (value - min) * plot.Width / (max - min));
            }
            return (float)(plot.Top + (max - value) * plot.Height / (max - min));
        }
    }

    public class ChartArea
    {
        internal Chart chart;

        public ChartArea()
        {
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
        }

        public string Name { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Axis AxisX { get; }
        public Axis AxisY { get; }
    }

    public class DataPoint
    {
        internal MarkerStyle? markerStyle;
        internal int? markerSize;
        internal bool? valueShownAsLabel;

        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[] { 0 };
        public string AxisLabel { get; set; } = "";
        public string Label { get; set; } = "";
        public string CustomProperties { get; set; } = "";
        public MarkerStyle MarkerStyle { get { return markerStyle ?? MarkerStyle.None; } set { markerStyle = value; } }
        public int MarkerSize { get { return markerSize ?? 5; } set { markerSize = value; } }
        public bool IsValueShownAsLabel { get { return valueShownAsLabel ?? false; } set { valueShownAsLabel = value; } }

        /// <summary>
        /// A string X value becomes the point's axis label
        /// </summary>
        public void SetValueXY(object xValue, double yValue)
        {
            if (xValue is string)
            {
                AxisLabel = (string)xValue;
                XValue = 0;
            }
            else
            {
                XValue = Convert.ToDouble(xValue, CultureInfo.InvariantCulture);
            }
            YValues = new double[] { yValue };
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(object xValue, double yValue)
        {
            DataPoint point = new DataPoint();
            point.SetValueXY(xValue, yValue);
            Add(point);
            return Count - 1;
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
        public SeriesChartType ChartType { get; set; }
        public ChartValueType XValueType { get; set; }
        /// <summary>
        /// ToolTip is never read here, so nothing is shown from it; the real chart shows it over
        /// each point after replacing keywords such as #VALY.
        /// </summary>
        public string ToolTip { get; set; } = "";
        public bool IsValueShownAsLabel { get; set; }
        /// <summary>
        /// IsXValueIndexed and XValue are ignored, and every point is placed at its index plus 1;
        /// the real chart places points by their X value unless indexing is set.
        /// </summary>
        public bool IsXValueIndexed { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; } = Color.Blue;
        public string LabelFormat { get; set; } = "";
        public MarkerStyle MarkerStyle { get; set; }
        public Color MarkerColor { get; set; } = Color.Empty;
        public int MarkerSize { get; set; } = 5;
        public int MarkerStep { get; set; } = 1;
    }

    public class SeriesCollection : Collection<Series>
    {
        public Series Add(string name)
        {
            Series series = new Series { Name = name };
            Add(series);
            return series;
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
        private readonly Chart chart;

        internal ChartAreaCollection(Chart chart)
        {
            this.chart = chart;
        }

        public ChartArea this[string name]
        {
            get
            {
                foreach (ChartArea area in this)
                {
                    if (area.Name == name)
                    {
                        return area;
                    }
                }
                throw new ArgumentException("No chart area " + name);
            }
        }

        protected override void InsertItem(int index, ChartArea item)
        {
            item.chart = chart;
            base.InsertItem(index, item);
        }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public object Object { get; set; }
        public int PointIndex { get; set; } = -1;
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(HitTestResult result)
        {
            HitTestResult = result;
        }

        public HitTestResult HitTestResult { get; }
        public string Text { get; set; } = "";
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly CultureInfo us = new CultureInfo("en-US");
        private readonly Timer timRefresh = new Timer();
        private readonly ToolTip toolTip = new ToolTip();
        private readonly List<KeyValuePair<RectangleF, DataPoint>> labelAreas = new List<KeyValuePair<RectangleF, DataPoint>>();
        private DataPoint toolTipPoint;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            // Points come in from the form without telling the chart, so it repaints a few times a second
            timRefresh.Interval = 250;
            timRefresh.Tick += (sender, e) => Invalidate();
            timRefresh.Start();
        }

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; } = new SeriesCollection();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        /// <summary>
        /// Legends and annotations are only stored and never drawn, unlike the real chart, which
        /// draws each enabled legend and every annotation.
        /// </summary>
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<object> Annotations { get; } = new Collection<object>();
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        public void BeginInit() { }
        public void EndInit() { }

        internal Rectangle plotRectangle()
        {
            // The plot area has fixed margins, unlike the real chart, which lays it out from its
            // titles, labels and legends.
            return new Rectangle(85, 35, Math.Max(1, ClientSize.Width - 100), Math.Max(1, ClientSize.Height - 95));
        }

        private PointF pointPosition(ChartArea area, int index, DataPoint point)
        {
            return new PointF(area.AxisX.valueToPixel(index + 1), area.AxisY.valueToPixel(point.YValues[0]));
        }

        private static string formatLabel(string format, double value)
        {
            // A {…} part holds the number's format, e.g. "{#.#} dB"
            Match match = Regex.Match(format, @"\{(.*)\}");
            if (match.Success)
            {
                return format.Replace(match.Value, value.ToString(match.Groups[1].Value, us));
            }
            return value.ToString(format == "" ? "G" : format, us);
        }

        /// <summary>
        /// Only point labels from the last paint, points of the first chart area, and the bands
        /// left of and below the plot are found; the real HitTest also reports titles, legends,
        /// grid lines, strip lines and the plotting area.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            HitTestResult result = new HitTestResult();
            foreach (KeyValuePair<RectangleF, DataPoint> label in labelAreas)
            {
                if (label.Key.Contains(x, y))
                {
                    result.ChartElementType = ChartElementType.DataPointLabel;
                    result.Object = label.Value;
                    return result;
                }
            }
            if (ChartAreas.Count == 0)
            {
                return result;
            }
            ChartArea area = ChartAreas[0];
            foreach (Series series in Series)
            {
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    PointF position = pointPosition(area, i, point);
                    float radius = Math.Max(5, (point.markerSize ?? series.MarkerSize) / 2 + 2);
                    if ((position.X - x) * (position.X - x) + (position.Y - y) * (position.Y - y) <= radius * radius)
                    {
                        result.ChartElementType = ChartElementType.DataPoint;
                        result.Object = point;
                        result.PointIndex = i;
                        return result;
                    }
                }
            }
            Rectangle plot = plotRectangle();
            if ((x < plot.Left && y >= plot.Top && y <= plot.Bottom) || (y > plot.Bottom && x >= plot.Left && x <= plot.Right))
            {
                result.ChartElementType = ChartElementType.Axis;
            }
            return result;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestResult hit = HitTest(e.X, e.Y);
            DataPoint point = hit.ChartElementType == ChartElementType.DataPoint ? (DataPoint)hit.Object : null;
            if (point == toolTipPoint)
            {
                return;
            }
            toolTipPoint = point;
            ToolTipEventArgs args = new ToolTipEventArgs(hit);
            // GetToolTipText is raised only over a data point; the real chart raises it over other
            // elements too.
            if (point != null)
            {
                GetToolTipText?.Invoke(this, args);
            }
            if (args.Text != "")
            {
                toolTip.Show(args.Text, this, e.X + 12, e.Y + 12);
            }
            else
            {
                toolTip.Hide(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timRefresh.Dispose();
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
            labelAreas.Clear();
            if (Titles.Count > 0)
            {
                // Only the first title is drawn; the real chart draws every title.
                g.DrawString(Titles[0].Text, Titles[0].Font, Brushes.Black, new RectangleF(0, 0, ClientSize.Width, 32), center);
            }
            if (ChartAreas.Count == 0)
            {
                return;
            }
            ChartArea area = ChartAreas[0];
            Axis axisX = area.AxisX, axisY = area.AxisY;
            Rectangle plot = plotRectangle();

            // Y axis: minor grid, then major grid with the labels
            drawGrid(g, axisY, axisY.MinorGrid, plot, null);
            drawGrid(g, axisY, axisY.MajorGrid, plot, right);
            g.DrawRectangle(Pens.Black, plot);

            // Axis titles
            g.DrawString(axisX.Title, axisX.TitleFont, Brushes.Black, new RectangleF(plot.Left, plot.Bottom + 22, plot.Width, 36), center);
            g.TranslateTransform(0, plot.Top + plot.Height / 2f);
            g.RotateTransform(-90);
            g.DrawString(axisY.Title, axisY.TitleFont, Brushes.Black, new RectangleF(-plot.Height / 2f, 0, plot.Height, 26), center);
            g.ResetTransform();

            // Strip lines, each a band at IntervalOffset, StripWidth high, with its text
            foreach (StripLine strip in axisY.StripLines)
            {
                float top = axisY.valueToPixel(strip.IntervalOffset + strip.StripWidth);
                float bottom = axisY.valueToPixel(strip.IntervalOffset);
                if (bottom < plot.Top || top > plot.Bottom)
                {
                    continue;
                }
                using (Brush brush = new SolidBrush(strip.BackColor))
                {
                    g.FillRectangle(brush, plot.Left, top, plot.Width, Math.Max(2, bottom - top));
                }
                float height = strip.Font.GetHeight(g);
                float textTop = strip.TextLineAlignment == StringAlignment.Near ? top - height : (strip.TextLineAlignment == StringAlignment.Far ? bottom : (top + bottom - height) / 2);
                using (Brush brush = new SolidBrush(strip.ForeColor))
                {
                    g.DrawString(strip.Text, strip.Font, brush, new RectangleF(plot.Left, textTop, plot.Width, height), new StringFormat { Alignment = strip.TextAlignment });
                }
            }

            // X axis labels, by index, as many as fit
            double viewMin = axisX.ScaleView.ViewMinimum, viewMax = axisX.ScaleView.ViewMaximum;
            if (Series.Count > 0 && viewMax > viewMin)
            {
                DataPointCollection points = Series[0].Points;
                int step = Math.Max(1, (int)Math.Ceiling(80.0 / (plot.Width / (viewMax - viewMin))));
                for (int i = Math.Max(0, (int)Math.Ceiling(viewMin) - 1); i < points.Count && i + 1 <= viewMax; i += step)
                {
                    g.DrawString(points[i].AxisLabel, Font, Brushes.Black, new RectangleF(axisX.valueToPixel(i + 1) - 40, plot.Bottom + 2, 80, 18), center);
                }
            }

            // Series: the line, the markers and the point labels
            foreach (Series series in Series)
            {
                List<PointF> line = new List<PointF>();
                g.SetClip(plot);
                for (int i = 0; i < series.Points.Count; i++)
                {
                    if (i + 1 >= viewMin && i + 1 <= viewMax)
                    {
                        line.Add(pointPosition(area, i, series.Points[i]));
                    }
                }
                if (line.Count > 1)
                {
                    using (Pen pen = new Pen(series.Color, series.BorderWidth))
                    {
                        g.DrawLines(pen, line.ToArray());
                    }
                }
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    if (i + 1 < viewMin || i + 1 > viewMax)
                    {
                        continue;
                    }
                    PointF position = pointPosition(area, i, point);
                    MarkerStyle style = point.markerStyle ?? (i % Math.Max(1, series.MarkerStep) == 0 ? series.MarkerStyle : MarkerStyle.None);
                    int size = point.markerSize ?? series.MarkerSize;
                    drawMarker(g, style, series.MarkerColor.IsEmpty ? series.Color : series.MarkerColor, position, size);
                    if (point.valueShownAsLabel ?? series.IsValueShownAsLabel)
                    {
                        // Label is drawn as it stands, without the keyword replacement (#VALY and
                        // such) that the real chart performs.
                        string text = point.Label != "" ? point.Label : point.YValues[0].ToString(series.LabelFormat, us);
                        SizeF textSize = g.MeasureString(text, Font);
                        RectangleF box = new RectangleF(position.X - textSize.Width / 2, position.Y - size / 2 - 2 - textSize.Height, textSize.Width, textSize.Height);
                        g.ResetClip();
                        g.FillRectangle(Brushes.White, box);
                        g.DrawString(text, Font, Brushes.Black, box);
                        g.SetClip(plot);
                        labelAreas.Add(new KeyValuePair<RectangleF, DataPoint>(box, point));
                    }
                }
                g.ResetClip();
            }
        }

        private void drawGrid(Graphics g, Axis axis, Grid grid, Rectangle plot, StringFormat labelFormat)
        {
            double interval = double.IsNaN(grid.Interval) || grid.Interval <= 0 ? axis.Interval : grid.Interval;
            double min = axis.ScaleView.ViewMinimum, max = axis.ScaleView.ViewMaximum;
            // With neither the grid's nor the axis's interval set, no grid lines or labels are
            // drawn, whereas the real chart picks an interval itself.
            if (interval <= 0 || (max - min) / interval > 500)
            {
                return;
            }
            using (Pen pen = new Pen(grid.LineColor))
            {
                pen.DashStyle = grid.LineDashStyle == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid;
                for (long k = (long)Math.Ceiling(min / interval - 1e-9); k * interval <= max + 1e-9; k++)
                {
                    float y = axis.valueToPixel(k * interval);
                    if (grid.Enabled)
                    {
                        g.DrawLine(pen, plot.Left, y, plot.Right, y);
                    }
                    if (labelFormat != null)
                    {
                        g.DrawString(formatLabel(axis.LabelStyle.Format, k * interval), Font, Brushes.Black, new RectangleF(20, y - 9, plot.Left - 24, 18), labelFormat);
                    }
                }
            }
        }

        private static void drawMarker(Graphics g, MarkerStyle style, Color color, PointF at, int size)
        {
            float r = size / 2f;
            using (Brush brush = new SolidBrush(color))
            {
                if (style == MarkerStyle.Circle)
                {
                    g.FillEllipse(brush, at.X - r, at.Y - r, size, size);
                }
                else if (style == MarkerStyle.Star4)
                {
                    float q = r / 3;
                    g.FillPolygon(brush, new PointF[] {
                        new PointF(at.X, at.Y - r), new PointF(at.X + q, at.Y - q), new PointF(at.X + r, at.Y), new PointF(at.X + q, at.Y + q),
                        new PointF(at.X, at.Y + r), new PointF(at.X - q, at.Y + q), new PointF(at.X - r, at.Y), new PointF(at.X - q, at.Y - q) });
                }
            }
        }
    }
}
