// Stand-in for the element types of System.Windows.Forms.DataVisualization.Charting: only the
// members that GVChartControl uses. Chart.cs draws them through ZedGraph; what only styles the
// original renderer (3D, depth, light, separators, dash styles, smart labels, auto-fit) is kept
// as set and not drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Each enum keeps only the members used here; the real ones have more, such as the chart types
    /// Bar and Area.
    /// </summary>
    public enum SeriesChartType { Column, Line, Pie }
    public enum ChartColorPalette { None, Bright, Pastel }
    public enum MarkerStyle { None, Circle }
    public enum ChartDashStyle { NotSet, Dash }
    public enum LegendSeparatorStyle { None, ThickLine }
    public enum LegendCellColumnType { Text, SeriesSymbol }
    public enum LabelCalloutStyle { None }
    public enum LightStyle { None, Realistic }
    public enum AxisEnabled { Auto, True, False }
    /// <summary>
    /// The stub's HitTest reports only Nothing, DataPoint and LegendItem; the real enum also names
    /// titles, axes, gridlines, the plotting area and more.
    /// </summary>
    public enum ChartElementType { Nothing, DataPoint, DataPointLabel, LegendItem }
    public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf, EmfDual, EmfPlus }

    [Flags]
    public enum LabelAutoFitStyles
    {
        None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4,
        LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64
    }

    public class BorderSkin
    {
        public Color BackColor { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public Axis AxisX { get; } = new Axis();
        public Axis AxisX2 { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
    }

    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; }
        public bool IsClustered { get; set; }
        public LightStyle LightStyle { get; set; }
        public int PointDepth { get; set; }
        public int PointGapDepth { get; set; }
        public int WallWidth { get; set; }
    }

    public class Axis
    {
        public double Interval { get; set; }
        public int LabelAutoFitMinFontSize { get; set; }
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public AxisEnabled Enabled { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = SystemFonts.DefaultFont;
        public Color TitleForeColor { get; set; } = Color.Black;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Black;
    }

    public class TickMark : Grid
    {
    }

    public class LabelStyle
    {
        public bool IsStaggered { get; set; }
        public int Angle { get; set; }
    }

    public class CustomLabel
    {
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; } = "";
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// A new Legend here has a white back and a black border; the real Legend leaves both
        /// colours empty, so it draws neither.
        /// </summary>
        public Color BackColor { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Font TitleFont { get; set; } = SystemFonts.DefaultFont;
        public LegendSeparatorStyle HeaderSeparator { get; set; }
        public LegendSeparatorStyle ItemColumnSeparator { get; set; }
        public Collection<LegendCellColumn> CellColumns { get; } = new Collection<LegendCellColumn>();
    }

    public class LegendCellColumn
    {
        public string Name { get; set; }
        public LegendCellColumnType ColumnType { get; set; }
        public string Text { get; set; } = "";
        public string HeaderText { get; set; } = "";
    }

    public class Title
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public int BorderWidth { get; set; }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class SmartLabelStyle
    {
        public LabelCalloutStyle CalloutStyle { get; set; }
        public double MaxMovingDistance { get; set; }
    }

    public class Series
    {
        private readonly Dictionary<string, string> m_Properties = new Dictionary<string, string>();

        public string Name { get; set; } = "";
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public string CustomProperties { get; set; }
        public SeriesChartType ChartType { get; set; }
        public ChartColorPalette Palette { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public string Label { get; set; } = "";
        public string LabelFormat { get; set; }
        public Color LabelBackColor { get; set; }
        public Color LabelBorderColor { get; set; }
        public ChartDashStyle LabelBorderDashStyle { get; set; }
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
        public DataPointCollection Points { get; } = new DataPointCollection();

        /// <summary>Custom properties by name, such as "PieLabelStyle"; an unset one is "".</summary>
        public string this[string name]
        {
            get { string value; return m_Properties.TryGetValue(name, out value) ? value : ""; }
            set { m_Properties[name] = value; }
        }
    }

    public class DataPoint
    {
        /// <summary>The X label given to AddXY or InsertXY; null for a point added by value.</summary>
        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
        public string ToolTip { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public void AddXY(object xValue, params object[] yValue)
        {
            InsertXY(Count, xValue, yValue);
        }

        public void InsertXY(int index, object xValue, params object[] yValue)
        {
            Insert(index, new DataPoint { AxisLabel = Convert.ToString(xValue), YValues = Array.ConvertAll(yValue, Convert.ToDouble) });
        }

        public void Add(params double[] y)
        {
            Add(new DataPoint { YValues = y });
        }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public Series Series { get; set; }
        /// <summary>
        /// A miss leaves PointIndex at 0 here, the index of a real first point; the real
        /// HitTestResult gives -1 when no point is hit.
        /// </summary>
        public int PointIndex { get; set; }
    }
}
