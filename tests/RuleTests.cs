// The rules, branches and error paths under what JobTests drives.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static GVChartControl.Tests.Host;

namespace GVChartControl.Tests
{
    /// <summary>
    /// xUnit makes a new instance of this class for each test and calls Dispose after it, so
    /// RemoveAll runs once per test.
    /// </summary>
    public class RuleTests : IDisposable
    {
        public void Dispose()
        {
            RemoveAll();
        }

        [Fact]
        public void ContentMask_LabelBitClearsNameValueAndPercent()
        {
            ChartControl control = Init();
            long wnd;
            GV_CHART_CONTENT bits = GV_CHART_CONTENT.GV_CHART_CONTENT_NAME | GV_CHART_CONTENT.GV_CHART_CONTENT_VALUE | GV_CHART_CONTENT.GV_CHART_CONTENT_PERCENT;
            // With the LABEL bit, the name, value and percentage bits check their menu items and
            // build the pie label, while legend and title stay unchecked. With LEGEND in its
            // place, those three items stay unchecked, the legend item is checked and pie labels
            // are disabled.
            ChartForm withLabel = Open(control, out wnd, type: GV_CHART_TYPE.GV_CHART_TYPE_PIE, mask: (long)(bits | GV_CHART_CONTENT.GV_CHART_CONTENT_LABEL));
            ChartForm without = Open(control, out wnd, type: GV_CHART_TYPE.GV_CHART_TYPE_PIE, mask: (long)(bits | GV_CHART_CONTENT.GV_CHART_CONTENT_LEGEND));

            Assert.True(withLabel.m_NameItem.Checked && withLabel.m_CountItem.Checked && withLabel.m_PercentageItem.Checked);
            Assert.False(withLabel.m_LegendItem.Checked || withLabel.m_TitleItem.Checked);
            Assert.Equal("#VALX: #VAL ( #PERCENT{P0})", withLabel.m_Chart.Series[0].Label);
            Assert.False(without.m_NameItem.Checked || without.m_CountItem.Checked || without.m_PercentageItem.Checked);
            Assert.True(without.m_LegendItem.Checked);
            Assert.Equal("", without.m_Chart.Series[0].Label);
            Assert.Equal("Disabled", without.m_Chart.Series[0]["PieLabelStyle"]);
        }

        [Fact]
        public void ContentTip_LabelStringsFollowTheCheckedAndEnabledItems()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, mask: (long)(GV_CHART_CONTENT.GV_CHART_CONTENT_PERCENT | GV_CHART_CONTENT.GV_CHART_CONTENT_LABEL));
            // A column chart disables the name item, so only the percentage is left.
            Assert.Equal(" #PERCENT{P0}", form.m_Chart.Series[0].Label);
            // Checking the count item adds #VAL in front and wraps the percentage in brackets.
            form.m_CountItem.PerformClick();
            Assert.Equal("#VAL ( #PERCENT{P0})", form.m_Chart.Series[0].Label);

            Field<ToolStripComboBox>(form, "m_3DComboBox").SelectedIndex = 1;
            form.m_TypeComboBox.SelectedIndex = (int)GV_CHART_TYPE.GV_CHART_TYPE_PIE;
            // After 3D is turned off and pie is chosen, the label becomes empty and the count item
            // is disabled.
            Assert.Equal("", form.m_Chart.Series[0].Label);
            Assert.False(form.m_CountItem.Enabled);
        }

        [Fact]
        public void IgnoreEmpty_HidesZerosAndMapsClicksBackToTheCallersIndex()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 5);
            control.SetChartFloatData(wnd, "B", 0);
            control.SetChartIntData(wnd, "C", 0);
            control.SetChartFloatData(wnd, "D", 3);
            control.EnableUpNextBtn(wnd, false, true);
            Watch(control, wnd);
            Show(control, wnd);
            Chart chart = form.m_Chart;
            // "B" and "C" are zero, so with ignore-empty on only "A" and "D" are drawn.
            Assert.Equal(new[] { "A", "D" }, chart.Series[0].Points.Select(p => p.AxisLabel));

            Mouse(chart, "OnMouseDown", MouseButtons.Left, PointOf(chart, 1));
            // Drawn point 1 is "D", and it is reported as 3, its index in the order the caller
            // added the points.
            Assert.Equal(new long[] { 1, wnd, 1, 3 }, Event());

            Field<ToolStripMenuItem>(form, "m_IgrEmpty").PerformClick();
            Assert.Equal(new[] { "A", "B", "C", "D" }, chart.Series[0].Points.Select(p => p.AxisLabel));
            // A zero point that is shown still gets the full generated tooltip.
            Assert.Equal("Region: C\nSales: 0\nPercentage: #PERCENT{P0}", chart.Series[0].Points[2].ToolTip);
            Mouse(chart, "OnMouseDown", MouseButtons.Right, PointOf(chart, 3));
            // With every point drawn, drawn index 3 is "D" and is reported unchanged.
            Assert.Equal(new long[] { 1, wnd, 3, 3 }, Event());

            Field<ToolStripMenuItem>(form, "m_IgrEmpty").PerformClick();
            Assert.Equal(new[] { "A", "D" }, chart.Series[0].Points.Select(p => p.AxisLabel));
            Mouse(chart, "OnMouseDown", MouseButtons.Right, PointOf(chart, 1));
            // After hiding the zeros again, drawn index 1 maps back to 3.
            Assert.Equal(3, Event()[3]);
        }

        [Fact]
        public void IgnoreEmpty_AllZeroDataIsShown()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 0);
            control.SetChartIntData(wnd, "B", 0);
            // While the window is not shown, the all-zero data draws no point.
            Assert.Empty(form.m_Chart.Series[0].Points);
            Show(control, wnd);
            // When every value is zero, showing the window draws all points and unchecks
            // m_IgrEmpty, rather than leaving the chart empty.
            Assert.Equal(new[] { "A", "B" }, form.m_Chart.Series[0].Points.Select(p => p.AxisLabel));
            Assert.False(Field<ToolStripMenuItem>(form, "m_IgrEmpty").Checked);
        }

        [Fact]
        public void ControlString_ShortStringKeepsTheDesignerCaptions()
        {
            // A three-item caption string is not used. The designer captions and the left-to-right
            // layout stay.
            ChartControl control = Init(captions: "a,b,c");
            long wnd;
            ChartForm form = Open(control, out wnd);
            Assert.Equal(new object[] { "Column", "Line", "Pie" }, form.m_TypeComboBox.Items.Cast<object>());
            Assert.Equal("Save Image", form.m_SaveImageButton.Text);
            Assert.Equal(RightToLeft.No, form.RightToLeft);
        }

        [Fact]
        public void Handles_UnknownOrZeroAreIgnored()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            // Both 0 and a handle that is not in g_ChartList are ignored by every call, including
            // RemoveChartWnd, so the real chart and its entry are untouched.
            foreach (long other in new[] { 0, wnd + 1 })
            {
                control.SetTitle(other, "x");
                control.SetChartIntData(other, "x", 1);
                control.ShowChartWnd(other, true);
                control.SetEventHandle(other, 1, 1, 1, 1);
                control.RemoveChartWnd(other);
            }
            Assert.Equal("", form.m_Chart.Titles[0].Text);
            Assert.Empty(form.m_Chart.Series[0].Points);
            // SetEventHandle on an unknown handle leaves the real chart's m_hCallbackEvent at
            // zero.
            Assert.Equal(IntPtr.Zero, form.m_hCallbackEvent);
            Assert.Single(control.g_ChartList);
        }

        [Fact]
        public void SaveImage_FormatFollowsTheCaseSensitiveSuffix()
        {
            ChartControl control = Init();
            long wnd;
            Open(control, out wnd);
            string[] suffixes = { "bmp", "jpg", "gif", "png", "tif", "PNG" };
            // Each entry is the expected first two bytes of the file, as hex. Upper-case "PNG"
            // expects the same bytes as the bmp entry, so the suffix match is case-sensitive and
            // an unmatched suffix falls back to that format.
            string[] magic = { "424D", "FFD8", "4749", "8950", "4949", "424D" };
            for (int i = 0; i < suffixes.Length; i++)
            {
                string path = Path.Combine(Path.GetTempPath(), "gvchart-rule." + suffixes[i]);
                control.SaveImage(wnd, false, path);
                Assert.Equal(magic[i], BitConverter.ToString(File.ReadAllBytes(path), 0, 2).Replace("-", ""));
            }
        }

        [Fact]
        public void ChildStyle_WithoutParentReturnsZeroAndIsNotKept()
        {
            ChartControl control = Init();
            // Child style with parent 0 creates no chart: the call returns zero and adds nothing
            // to g_ChartList.
            Assert.Equal(IntPtr.Zero, control.SetParentWnd(0, 1, true, true, true, (long)GV_CHART_TYPE.GV_CHART_TYPE_COLUMN, All));
            Assert.Empty(control.g_ChartList);
        }

        [Fact]
        public void HiddenToolbar_DropsTheCountAndPercentageLegendColumns()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, toolbar: false);
            // Without the toolbar the legend keeps only the Color and Name columns, the Name
            // header starts empty, and ignore-empty starts unchecked.
            Assert.Equal(new[] { "Color", "Name" }, form.m_Chart.Legends[0].CellColumns.Select(c => c.Name));
            Assert.Equal("", form.m_Chart.Legends[0].CellColumns[1].HeaderText);
            Assert.False(Field<ToolStripMenuItem>(form, "m_IgrEmpty").Checked);

            control.SetChartIntData(wnd, "A", 5);
            // Axis titles are still applied. The X title fills the legend's Name header and both
            // titles feed the tooltip.
            control.SetAxisLabelTitle(wnd, "Colour", "Votes");
            Assert.Equal("Colour", form.m_Chart.ChartAreas[0].AxisX.Title);
            Assert.Equal("Votes", form.m_Chart.ChartAreas[0].AxisY.Title);
            Assert.Equal("Colour", form.m_Chart.Legends[0].CellColumns[1].HeaderText);
            Assert.Equal("Colour: A\nVotes: 5\nPercentage: #PERCENT{P0}", form.m_Chart.Series[0].Points[0].ToolTip);
        }

        [Fact]
        public void ThreeDimensionalLine_WithSeveralSeriesUsesTheOneArea()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, 3, GV_CHART_TYPE.GV_CHART_TYPE_LINE);
            Assert.All(form.m_Chart.Series, s => Assert.Equal(SeriesChartType.Line, s.ChartType));
            // All three line series use ChartAreas[0], whose PointDepth is 10.
            Assert.Equal(10, form.m_Chart.ChartAreas[0].Area3DStyle.PointDepth);
        }
    }
}
