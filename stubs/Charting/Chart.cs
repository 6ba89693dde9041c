// Stand-in for the Chart control of System.Windows.Forms.DataVisualization.Charting: it draws its
// areas, series, titles and first legend through a ZedGraph GraphPane, answers HitTest from what
// it drew last, shows point tooltips, saves images and prints through System.Drawing.Printing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using ZedGraph;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] s_Pastel = { Color.SkyBlue, Color.LimeGreen, Color.MediumOrchid, Color.LightCoral, Color.SteelBlue, Color.YellowGreen, Color.Turquoise, Color.HotPink, Color.Khaki };
        private static readonly Color[] s_Bright = { Color.Green, Color.Blue, Color.Purple, Color.Lime, Color.Fuchsia, Color.Teal, Color.Yellow, Color.Gray, Color.Aqua };

        private readonly Timer m_RedrawTimer = new Timer();
        private string m_strTip = "";
        private Point m_TipLocation;
        private GraphPane m_DrawnPane;
        private readonly List<KeyValuePair<RectangleF, int>> m_LegendRows = new List<KeyValuePair<RectangleF, int>>();

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Printing = new PrintingManager(this);
            // The element types do not report their changes, so a shown chart redraws itself
            // a few times a second.
            m_RedrawTimer.Interval = 250;
            m_RedrawTimer.Tick += delegate { if (Visible) Invalidate(); };
            m_RedrawTimer.Start();
        }

        /// <summary>
        /// These are plain collections indexed by position only; the real Chart's collections also
        /// take a name, as in Series["Default"], and Add(string).
        /// </summary>
        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<Series> Series { get; } = new Collection<Series>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        /// <summary>
        /// Unset, this is None, which PointColor treats like Pastel; the real Chart starts at
        /// BrightPastel, a palette with its own colours that this stub lacks.
        /// </summary>
        public ChartColorPalette Palette { get; set; }
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public PrintingManager Printing { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_RedrawTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            m_DrawnPane = Draw(e.Graphics, ClientRectangle, m_LegendRows);
            if (m_strTip != "")
            {
                // The tooltip is drawn by the chart itself: Mono's ToolTip needs a top-level form.
                SizeF size = e.Graphics.MeasureString(m_strTip, Font);
                RectangleF box = new RectangleF(Math.Min(m_TipLocation.X, Width - size.Width - 8), Math.Min(m_TipLocation.Y + 20, Height - size.Height - 8), size.Width + 6, size.Height + 4);
                e.Graphics.FillRectangle(SystemBrushes.Info, box);
                e.Graphics.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
                e.Graphics.DrawString(m_strTip, Font, SystemBrushes.InfoText, box.X + 3, box.Y + 2);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitTestResult result = HitTest(e.X, e.Y);
            string strTip = "";
            if (result.ChartElementType == ChartElementType.DataPoint)
            {
                strTip = Format(result.Series.Points[result.PointIndex].ToolTip, result.Series, result.PointIndex);
            }
            if (strTip != m_strTip)
            {
                m_strTip = strTip;
                m_TipLocation = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        /// <summary>Names the point or pie legend entry under (x, y) in what was drawn last.</summary>
        public HitTestResult HitTest(int x, int y)
        {
            // Only pie legend rows and data points are found, and a point is found by ZedGraph's
            // nearest-point search rather than by its drawn shape; the real HitTest also names
            // titles, axes, gridlines, labels and the legend items of other chart types.
            HitTestResult result = new HitTestResult();
            PointF point = new PointF(x, y);
            foreach (KeyValuePair<RectangleF, int> row in m_LegendRows)
            {
                if (row.Key.Contains(point))
                {
                    result.ChartElementType = ChartElementType.LegendItem;
                    result.Series = Series[0];
                    result.PointIndex = row.Value;
                    return result;
                }
            }
            CurveItem curve;
            int index;
            if (m_DrawnPane != null && m_DrawnPane.FindNearestPoint(point, out curve, out index))
            {
                result.ChartElementType = ChartElementType.DataPoint;
                if (curve is PieItem)
                {
                    result.Series = Series[0];
                    result.PointIndex = (int)curve.Tag;
                }
                else
                {
                    result.Series = (Series)curve.Tag;
                    result.PointIndex = index;
                }
            }
            return result;
        }

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (FileStream stream = File.Create(imageFileName))
            {
                SaveImage(stream, ToImageFormat(format));
            }
        }

        public void SaveImage(Stream imageStream, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    if (format.Guid != ImageFormat.Png.Guid)
                    {
                        graphics.Clear(Color.White);
                    }
                    Draw(graphics, new Rectangle(Point.Empty, bitmap.Size), new List<KeyValuePair<RectangleF, int>>());
                }
                bitmap.Save(imageStream, format);
            }
        }

        /// <summary>libgdiplus has no EMF encoder, so the EMF kinds are written as PNG.</summary>
        private static ImageFormat ToImageFormat(ChartImageFormat format)
        {
            switch (format)
            {
                case ChartImageFormat.Jpeg: return ImageFormat.Jpeg;
                case ChartImageFormat.Bmp: return ImageFormat.Bmp;
                case ChartImageFormat.Tiff: return ImageFormat.Tiff;
                case ChartImageFormat.Gif: return ImageFormat.Gif;
                default: return ImageFormat.Png;
            }
        }

        /// <summary>Replaces #VALX, #VAL and #PERCENT (with an optional {format}) for point i of a series.</summary>
        internal static string Format(string text, Series series, int i)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            double value = series.Points[i].YValues[0];
            double total = 0;
            foreach (DataPoint point in series.Points)
            {
                total += point.YValues[0];
            }
            // Only #VALX, #VAL and #PERCENT are replaced, #VALX first so that #VAL does not take
            // its prefix; the real Chart also knows keywords such as #SERIESNAME and #TOTAL, which
            // stay as text here, and #VALY, which here becomes the value followed by Y.
            text = text.Replace("#VALX", XLabel(series, i, null)).Replace("#VAL", value.ToString());
            return Regex.Replace(text, @"#PERCENT(\{(\w+)\})?", m =>
                (total == 0 ? 0 : value / total).ToString(m.Groups[2].Success ? m.Groups[2].Value : "P2"));
        }

        private static string XLabel(Series series, int i, ChartArea area)
        {
            if (series.Points[i].AxisLabel != null || area == null)
            {
                return series.Points[i].AxisLabel ?? "";
            }
            foreach (CustomLabel label in area.AxisX.CustomLabels)
            {
                if (label.FromPosition <= i + 1 && i + 1 <= label.ToPosition)
                {
                    return label.Text;
                }
            }
            return "";
        }

        private Color PointColor(Series series, int seriesIndex, int i)
        {
            Color color = series.Points.Count > i ? series.Points[i].Color : Color.Empty;
            if (!color.IsEmpty)
            {
                return color;
            }
            // A series palette colours each point; otherwise the chart's colours each series.
            bool byPoint = series.Palette != ChartColorPalette.None && (Series.Count == 1 || series.ChartType == SeriesChartType.Pie);
            Color[] palette = (byPoint ? series.Palette : Palette) == ChartColorPalette.Bright ? s_Bright : s_Pastel;
            return palette[(byPoint ? i : seriesIndex) % palette.Length];
        }

        private static FontSpec Spec(Font font, Color color)
        {
            FontSpec spec = new FontSpec(font.FontFamily.Name, font.SizeInPoints, color, font.Bold, font.Italic, font.Underline);
            spec.Border.IsVisible = false;
            spec.Fill.IsVisible = false;
            return spec;
        }

        /// <summary>
        /// Only the first chart area, title and legend are drawn; the real Chart draws every
        /// element of these collections.
        /// </summary>
        private GraphPane Draw(Graphics graphics, Rectangle bounds, List<KeyValuePair<RectangleF, int>> legendRows)
        {
            legendRows.Clear();
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            GraphPane pane = new GraphPane(bounds, "", "", "");
            pane.IsFontsScaled = false;
            pane.Border.IsVisible = false;
            pane.Legend.IsVisible = false;
            pane.Fill = new Fill(BackColor);
            if (Titles.Count > 0 && Titles[0].Visible && Titles[0].Text != "")
            {
                pane.Title.Text = Titles[0].Text;
                pane.Title.FontSpec = Spec(Titles[0].Font, Titles[0].ForeColor);
            }
            else
            {
                pane.Title.IsVisible = false;
            }
            if (Series.Count == 0 || ChartAreas.Count == 0)
            {
                pane.Draw(graphics);
                return pane;
            }

            ChartArea area = ChartAreas[0];
            pane.Chart.Fill = new Fill(area.BackColor);
            bool pie = Series[0].ChartType == SeriesChartType.Pie;
            if (Legends.Count > 0 && Legends[0].Enabled)
            {
                RectangleF rect = DrawLegend(graphics, bounds, Legends[0], pie, legendRows, true);
                pane.Rect = new RectangleF(bounds.X, bounds.Y, bounds.Width - rect.Width - 10, bounds.Height);
            }

            int count = 0;
            for (int j = 0; j < Series.Count; j++)
            {
                count = Math.Max(count, Series[j].Points.Count);
            }
            string[] labels = new string[count];
            for (int i = 0; i < count; i++)
            {
                labels[i] = i < Series[0].Points.Count ? XLabel(Series[0], i, area) : "";
            }
            pane.XAxis.Type = AxisType.Text;
            pane.XAxis.Scale.TextLabels = labels;
            pane.XAxis.Scale.FontSpec.Angle = area.AxisX.LabelStyle.Angle;
            pane.XAxis.Color = area.AxisX.LineColor;
            pane.YAxis.Color = area.AxisY.LineColor;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.MajorGrid.Color = area.AxisY.MajorGrid.LineColor;
            pane.XAxis.Title.Text = area.AxisX.Title;
            pane.XAxis.Title.FontSpec = Spec(area.AxisX.TitleFont, area.AxisX.TitleForeColor);
            pane.YAxis.Title.Text = area.AxisY.Title;
            pane.YAxis.Title.FontSpec = Spec(area.AxisY.TitleFont, area.AxisY.TitleForeColor);
            pane.XAxis.IsVisible = pane.YAxis.IsVisible = !pie;
            pane.BarSettings.MinClusterGap = 1;
            pane.BarSettings.MinBarGap = 0.2f;

            int bars = 0;
            foreach (Series series in Series)
            {
                bars += series.ChartType == SeriesChartType.Column ? 1 : 0;
            }
            for (int j = 0, bar = 0; j < Series.Count && (j == 0 || !pie); j++)
            {
                Series series = Series[j];
                if (pie)
                {
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        PieItem slice = pane.AddPieSlice(series.Points[i].YValues[0], PointColor(series, j, i), 0, Format(series.Label, series, i));
                        slice.Tag = i;
                        slice.LabelType = series["PieLabelStyle"] == "Disabled" || series.Label == "" ? PieLabelType.None : PieLabelType.Name;
                        slice.LabelDetail.FontSpec = Spec(series.Font, Color.Black);
                    }
                    continue;
                }
                PointPairList list = new PointPairList();
                Color[] colors = new Color[Math.Max(series.Points.Count, 2)];
                for (int i = 0; i < series.Points.Count; i++)
                {
                    list.Add(i + 1, series.Points[i].YValues[0], i);
                    colors[i] = PointColor(series, j, i);
                }
                colors[colors.Length - 1] = PointColor(series, j, colors.Length - 1);
                CurveItem curve;
                double offset = 0;
                if (series.ChartType == SeriesChartType.Column)
                {
                    BarItem item = pane.AddBar(series.Name, list, colors[0]);
                    item.Bar.Fill = new Fill(colors);
                    item.Bar.Fill.Type = FillType.GradientByZ;
                    item.Bar.Fill.RangeMin = 0;
                    item.Bar.Fill.RangeMax = colors.Length - 1;
                    item.Bar.Fill.SecondaryValueGradientColor = Color.Empty;
                    item.Bar.Border.IsVisible = false;
                    // Bars of one cluster share a unit: a gap of one bar, and 0.2 bar between bars.
                    double width = 1.0 / (bars + 0.2 * (bars - 1) + 1);
                    offset = -0.5 + width * (1 + bar++ * 1.2);
                    curve = item;
                }
                else
                {
                    curve = pane.AddCurve(series.Name, list, colors[0], series.MarkerStyle == MarkerStyle.Circle ? SymbolType.Circle : SymbolType.None);
                    ((LineItem)curve).Line.Width = 2;
                }
                curve.Tag = series;
                for (int i = 0; i < series.Points.Count && series.Label != ""; i++)
                {
                    TextObj text = new TextObj(Format(series.Label, series, i), i + 1 + offset, series.Points[i].YValues[0], CoordType.AxisXYScale, AlignH.Center, AlignV.Bottom);
                    text.FontSpec = Spec(series.Font, Color.Black);
                    pane.GraphObjList.Add(text);
                }
            }
            pane.AxisChange(graphics);
            pane.Draw(graphics);
            if (Legends.Count > 0 && Legends[0].Enabled)
            {
                DrawLegend(graphics, bounds, Legends[0], pie, legendRows, false);
            }
            return pane;
        }

        /// <summary>
        /// Lays out (and unless measureOnly draws) the legend at the right: for a pie one row per
        /// point from the text cell columns under their headers, else one row per series.
        /// </summary>
        private RectangleF DrawLegend(Graphics graphics, Rectangle bounds, Legend legend, bool pie, List<KeyValuePair<RectangleF, int>> legendRows, bool measureOnly)
        {
            List<string[]> rows = new List<string[]>();
            List<Color> symbols = new List<Color>();
            List<LegendCellColumn> cells = new List<LegendCellColumn>();
            foreach (LegendCellColumn column in legend.CellColumns)
            {
                if (column.ColumnType == LegendCellColumnType.Text)
                {
                    cells.Add(column);
                }
            }
            // Cell columns are used only for a pie, and only the Text ones; the real Legend
            // applies its cell columns to the items of every chart type and draws SeriesSymbol
            // columns, where here each row gets one fixed symbol box at its left.
            if (pie)
            {
                rows.Add(cells.ConvertAll(c => c.HeaderText).ToArray());
                symbols.Add(Color.Empty);
                for (int i = 0; i < Series[0].Points.Count; i++)
                {
                    rows.Add(cells.ConvertAll(c => Format(c.Text, Series[0], i)).ToArray());
                    symbols.Add(PointColor(Series[0], 0, i));
                }
            }
            else
            {
                for (int j = 0; j < Series.Count; j++)
                {
                    rows.Add(new[] { Series[j].Name });
                    symbols.Add(PointColor(Series[j], j, 0));
                }
            }

            float[] widths = new float[rows.Count > 0 ? rows[0].Length : 0];
            foreach (string[] row in rows)
            {
                for (int k = 0; k < row.Length && k < widths.Length; k++)
                {
                    widths[k] = Math.Max(widths[k], graphics.MeasureString(row[k], legend.Font).Width + 6);
                }
            }
            float rowHeight = legend.Font.GetHeight(graphics) + 4;
            float width = 24;
            foreach (float w in widths)
            {
                width += w;
            }
            RectangleF rect = new RectangleF(bounds.Right - width - 10, bounds.Y + (bounds.Height - rowHeight * rows.Count) / 2, width, rowHeight * rows.Count);
            if (measureOnly)
            {
                return rect;
            }

            using (Brush back = new SolidBrush(legend.BackColor))
            using (Pen border = new Pen(legend.BorderColor))
            {
                graphics.FillRectangle(back, rect);
                graphics.DrawRectangle(border, rect.X, rect.Y, rect.Width, rect.Height);
            }
            for (int r = 0; r < rows.Count; r++)
            {
                RectangleF rowRect = new RectangleF(rect.X, rect.Y + r * rowHeight, rect.Width, rowHeight);
                if (!symbols[r].IsEmpty)
                {
                    using (Brush symbol = new SolidBrush(symbols[r]))
                    {
                        graphics.FillRectangle(symbol, rowRect.X + 4, rowRect.Y + 3, 16, rowHeight - 6);
                    }
                }
                float x = rowRect.X + 24;
                for (int k = 0; k < rows[r].Length && k < widths.Length; k++)
                {
                    graphics.DrawString(rows[r][k], legend.Font, Brushes.Black, x, rowRect.Y + 2);
                    x += widths[k];
                }
                if (pie && r > 0)
                {
                    legendRows.Add(new KeyValuePair<RectangleF, int>(rowRect, r - 1));
                }
            }
            return rect;
        }

        /// <summary>Prints the chart or shows a print preview of it, one page scaled to the margins.</summary>
        public class PrintingManager
        {
            private readonly Chart m_Chart;

            internal PrintingManager(Chart chart)
            {
                m_Chart = chart;
            }

            // A new document each time: Mono's preview leaves its own print controller on the document.
            private PrintDocument Document()
            {
                PrintDocument document = new PrintDocument();
                document.PrintPage += delegate (object sender, PrintPageEventArgs e)
                {
                    Rectangle margins = e.MarginBounds;
                    float scale = Math.Min(margins.Width / (float)Math.Max(m_Chart.Width, 1), margins.Height / (float)Math.Max(m_Chart.Height, 1));
                    Rectangle page = new Rectangle(margins.X, margins.Y, (int)(m_Chart.Width * scale), (int)(m_Chart.Height * scale));
                    m_Chart.Draw(e.Graphics, page, new List<KeyValuePair<RectangleF, int>>());
                };
                return document;
            }

            public void PrintPreview()
            {
                using (PrintPreviewDialog dialog = new PrintPreviewDialog())
                {
                    dialog.Document = Document();
                    dialog.ShowDialog();
                }
            }

            public void Print(bool showPrintDialog)
            {
                PrintDocument document = Document();
                if (showPrintDialog)
                {
                    using (PrintDialog dialog = new PrintDialog())
                    {
                        dialog.Document = document;
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
                document.Print();
            }
        }
    }
}
