// One test for each thing a host or a user does with a chart: through _Chart as a host calls it,
// or through the chart window's own toolbar and menu.
using System;
using System.Drawing;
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
    public class JobTests : IDisposable
    {
        public void Dispose()
        {
            RemoveAll();
        }

        /// <summary>
        /// Init(true) is given a caption string up front, and a chart opened after it takes its
        /// combo items, button and menu texts, Y axis title and right-to-left layout from that
        /// string. ControlString_ShortStringKeepsTheDesignerCaptions shows the designer texts, such
        /// as "Save Image", when no caption string is used.
        /// </summary>
        [Fact]
        public void InitChart_SetsCaptionsAndRightToLeftForLaterCharts()
        {
            long wnd;
            ChartForm form = Open(Init(true), out wnd);
            Assert.Equal(new object[] { "Column", "Line", "Pie" }, form.m_TypeComboBox.Items.Cast<object>());
            Assert.Equal("Save", form.m_SaveImageButton.Text);
            Assert.Equal("Up", form.m_UpLevelButton.Text);
            Assert.Equal("View", form.m_toolStripDropDownButton.Text);
            Assert.Equal("Percentage", form.m_PercentageItem.Text);
            Assert.Equal("Sales", form.m_Chart.ChartAreas[0].AxisY.Title);
            Assert.Equal(RightToLeft.Yes, form.RightToLeft);
        }

        [Fact]
        public void SetParentWnd_MakesTopLevelOwnedAndChildCharts()
        {
            ChartControl control = Init();
            Form parent = new Form();
            parent.Show();
            _Chart chart = control;
            // The asserts below bear out the argument order: parent handle, series count, child
            // style, toolbar shown, 3D, chart type and content mask. A zero parent without child
            // style gives a top-level window.
            IntPtr top = chart.SetParentWnd(0, 1, false, true, true, (long)GV_CHART_TYPE.GV_CHART_TYPE_COLUMN, All);
            IntPtr owned = chart.SetParentWnd((long)parent.Handle, 2, false, false, false, (long)GV_CHART_TYPE.GV_CHART_TYPE_LINE, All);
            IntPtr child = chart.SetParentWnd((long)parent.Handle, 1, true, true, true, (long)GV_CHART_TYPE.GV_CHART_TYPE_PIE, All);

            // The value returned is the chart form's own window handle, and g_ChartList is keyed
            // by it.
            Assert.Equal(top, control.g_ChartList[top].Handle);
            Assert.True(control.g_ChartList[top].TopLevel);
            Assert.Equal(2, control.g_ChartList[owned].m_Chart.Series.Count);
            Assert.False(control.g_ChartList[owned].m_bShowToolbar);
            Assert.False(control.g_ChartList[owned].m_Chart.ChartAreas[0].Area3DStyle.Enable3D);
            // Series[1] also gets the requested type, so the type is applied to every series and
            // not only the first.
            Assert.Equal(SeriesChartType.Line, control.g_ChartList[owned].m_Chart.Series[1].ChartType);
            Assert.False(control.g_ChartList[child].TopLevel);
            Assert.Equal(SeriesChartType.Pie, control.g_ChartList[child].m_Chart.Series[0].ChartType);
            // Each of the three calls added its own entry, so the three returned handles are
            // distinct keys.
            Assert.Equal(3, control.g_ChartList.Count);
        }

        [Fact]
        public void ShowChartWnd_EmbedsChildOnceAndKeepsMaximised()
        {
            ChartControl control = Init();
            Form parent = new Form();
            parent.Show();
            // A child-style chart under the shown parent form, next to a top-level chart from
            // Open.
            long child = (long)control.SetParentWnd((long)parent.Handle, 1, true, true, true, (long)GV_CHART_TYPE.GV_CHART_TYPE_COLUMN, All);
            long top;
            ChartForm form = Open(control, out top);

            // Showing a child chart puts its window under the host's parent window, and the form
            // records that parent in m_hSetParent.
            Show(control, child);
            Assert.Equal(parent.Handle, XParent((IntPtr)child));
            Assert.Equal(parent.Handle, control.g_ChartList[(IntPtr)child].m_hSetParent);
            Assert.True(control.g_ChartList[(IntPtr)child].Visible);

            Show(control, top);
            // Showing the top-level chart keeps the column type it was opened with.
            Assert.Equal(SeriesChartType.Column, form.m_Chart.Series[0].ChartType);
            control.ShowChartWnd(top, false);
            Assert.False(form.Visible);
            // Xvfb has no window manager to maximise a window: the flag is what a maximised hide leaves.
            form.m_bSetMaxSize = true;
            Show(control, top);
            Assert.True(form.Visible);
            // Showing the window clears m_bSetMaxSize, so the flag left by a maximised hide is
            // used once and then reset.
            Assert.False(form.m_bSetMaxSize);
        }

        [Fact]
        public void RemoveChartWnd_DestroysAndForgets()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            Show(control, wnd);
            // RemoveChartWnd both disposes the form and drops it from g_ChartList. A user close
            // only hides the form (see SetEventHandle_ReportsCloseClickUpLevelAndRightClick).
            control.RemoveChartWnd(wnd);
            Pump();
            Assert.True(form.IsDisposed);
            Assert.Empty(control.g_ChartList);
        }

        [Fact]
        public void SetChartTypeAndTypeCombos_ChangeTheChart()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            // SetChartType takes the GV_CHART_TYPE value as an int and also moves m_TypeComboBox
            // to the matching caption.
            control.SetChartType(wnd, (int)GV_CHART_TYPE.GV_CHART_TYPE_LINE);
            Assert.Equal(SeriesChartType.Line, form.m_Chart.Series[0].ChartType);
            Assert.Equal("Line", form.m_TypeComboBox.Text);
            // The combo's item index equals the GV_CHART_TYPE value, so picking the pie index from
            // the toolbar changes the series type the same way the host call does.
            form.m_TypeComboBox.SelectedIndex = (int)GV_CHART_TYPE.GV_CHART_TYPE_PIE;
            Assert.Equal(SeriesChartType.Pie, form.m_Chart.Series[0].ChartType);
            // m_3DComboBox is private and is reached through Field. Index 1 turns 3D off.
            Field<ToolStripComboBox>(form, "m_3DComboBox").SelectedIndex = 1;
            Assert.False(form.m_Chart.ChartAreas[0].Area3DStyle.Enable3D);

            // With two series the type list holds only Column and Line, so Pie is not offered once
            // there is more than one series.
            ChartForm multi = Open(control, out wnd, 2);
            Assert.Equal(new object[] { "Column", "Line" }, multi.m_TypeComboBox.Items.Cast<object>());
        }

        [Fact]
        public void SetChartData_AddsNamedPointsWithTooltips()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            // Float and int values both become points of series 0, in the order they are added.
            control.SetChartFloatData(wnd, "North", 2.5);
            control.SetChartIntData(wnd, "South", 4);
            DataPointCollection points = form.m_Chart.Series[0].Points;
            Assert.Equal(2, points.Count);
            Assert.Equal(4, points[1].YValues[0]);
            // The tooltip is built from the X axis title, the point name, the Y axis title, the
            // value, and a percentage keyword that the chart control fills in when it draws.
            // SetAxisLabelStyleAndTitle shows that the first part follows the X axis title.
            Assert.Equal("Region: North\nSales: 2.5\nPercentage: #PERCENT{P0}", points[0].ToolTip);
        }
    
        [Fact]
        public void SetChartDataLabel_AddsOneLabelPerUnit()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartDataLabel(wnd, "Q1");
            control.SetChartDataLabel(wnd, "Q2");
            var labels = form.m_Chart.ChartAreas[0].AxisX.CustomLabels;
            Assert.Equal(new[] { "Q1", "Q2" }, labels.Select(l => l.Text));
            // Each custom label spans one axis unit centred on its point. "Q1" covers 0.5 to 1.5
            // around X 1, and "Q2" covers 1.5 to 2.5 around X 2.
            Assert.Equal(new[] { 0.5, 1.5, 1.5, 2.5 }, new[] { labels[0].FromPosition, labels[0].ToPosition, labels[1].FromPosition, labels[1].ToPosition });
        }

        [Fact]
        public void SetChartDataEx_AndSetSeriesName_FillSeveralSeries()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, 2);
            // The Ex calls take a series index. Index 2 does not exist in this two-series chart,
            // and series 1 still ends up with exactly one point, so that call adds nothing there.
            control.SetChartFloatDataEx(wnd, 0, 1.5);
            control.SetChartIntDataEx(wnd, 1, 7);
            control.SetChartIntDataEx(wnd, 2, 9);
            // SetSeriesName renames the series itself, which is also its Name in the chart.
            control.SetSeriesName(wnd, 1, "This year");
            Assert.Equal(1.5, form.m_Chart.Series[0].Points[0].YValues[0]);
            Assert.Equal(7, form.m_Chart.Series[1].Points.Single().YValues[0]);
            Assert.Equal("This year", form.m_Chart.Series[1].Name);
        }

        [Fact]
        public void RemoveAllItems_EmptiesEverySeries()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, 2);
            control.SetChartIntDataEx(wnd, 0, 1);
            control.SetChartIntDataEx(wnd, 1, 2);
            control.RemoveAllItems(wnd);
            // All series are emptied, not just series 0.
            Assert.All(form.m_Chart.Series, s => Assert.Empty(s.Points));
        }

        [Fact]
        public void SetEventHandle_ReportsCloseClickUpLevelAndRightClick()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 3);
            control.SetChartIntData(wnd, "B", 5);
            // Left clicks only raise events after EnableUpNextBtn (see
            // EnableUpNextBtn_ShowsUpButtonAndEnablesLeftClicks).
            control.EnableUpNextBtn(wnd, true, true);
            Show(control, wnd);
            Mouse(form.m_Chart, "OnMouseDown", MouseButtons.Right, PointOf(form.m_Chart, 0));
            Watch(control, wnd);

            Mouse(form.m_Chart, "OnMouseDown", MouseButtons.Left, PointOf(form.m_Chart, 1));
            // The asserts read Event as follows: 1 when an event arrived, the chart's handle, the
            // kind (0 close, 1 left click, 2 up button, 3 right click) and, for clicks, the
            // clicked point's index. Here the left click lands on point 1, "B".
            Assert.Equal(new long[] { 1, wnd, 1, 1 }, Event());
            form.m_UpLevelButton.PerformClick();
            // Only the first three values are compared for the up button, because a point index
            // has no meaning there.
            Assert.Equal(new long[] { 1, wnd, 2 }, Event().Take(3));
            Mouse(form.m_Chart, "OnMouseDown", MouseButtons.Right, PointOf(form.m_Chart, 0));
            Assert.Equal(new long[] { 1, wnd, 3, 0 }, Event());
            form.Close();
            // A user close is reported as kind 0, but the form is only hidden and not disposed, so
            // the host can still show it again.
            Assert.Equal(new long[] { 1, wnd, 0 }, Event().Take(3));
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void EnableUpNextBtn_ShowsUpButtonAndEnablesLeftClicks()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 3);
            Watch(control, wnd);
            Show(control, wnd);
            Point point = PointOf(form.m_Chart, 0);

            Mouse(form.m_Chart, "OnMouseDown", MouseButtons.Left, point);
            // Before EnableUpNextBtn a left click raises nothing, so the first value stays 0.
            Assert.Equal(0, Event()[0]);
            control.EnableUpNextBtn(wnd, true, true);
            // Enabling shows both the up button and its separator.
            Assert.True(form.m_UpLevelButton.Available && form.m_UpLevelSeparator.Available);
            Mouse(form.m_Chart, "OnMouseMove", MouseButtons.None, point);
            // Hovering a point gives the hand cursor while clicks are enabled. After
            // EnableUpNextBtn(false, false) the same hover gives the default cursor.
            Assert.Equal(Cursors.Hand, form.Cursor);
            Mouse(form.m_Chart, "OnMouseDown", MouseButtons.Left, point);
            Assert.Equal(1, Event()[0]);

            control.EnableUpNextBtn(wnd, false, false);
            Assert.False(form.m_UpLevelButton.Available);
            Mouse(form.m_Chart, "OnMouseMove", MouseButtons.None, point);
            Assert.Equal(Cursors.Default, form.Cursor);
        }

        [Fact]
        public void SetTitleAndSetWindowTitle()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetTitle(wnd, "Sales");
            control.SetWindowTitle(wnd, "Window");
            Assert.Equal("Sales", form.m_Chart.Titles[0].Text);
            // A non-empty title makes the title visible and enables m_TitleItem.
            Assert.True(form.m_TitleItem.Enabled && form.m_Chart.Titles[0].Visible);
            Assert.Equal("Window", form.Text);
            control.SetTitle(wnd, "");
            // An empty title disables m_TitleItem again.
            Assert.False(form.m_TitleItem.Enabled);
        }

        [Fact]
        public void SetBackgroundAndLegendColor()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            // The first flag picks transparency. When it is true the RGB values are ignored, and
            // when it is false they set the colour.
            control.SetBackgroundColor(wnd, false, 10, 20, 30);
            control.SetLegendColor(wnd, true, 0, 0, 0);
            Assert.Equal(Color.FromArgb(10, 20, 30), form.m_Chart.BackColor);
            Assert.Equal(Color.Transparent, form.m_Chart.Legends[0].BackColor);
            control.SetBackgroundColor(wnd, true, 0, 0, 0);
            control.SetLegendColor(wnd, false, 1, 2, 3);
            Assert.Equal(Color.Transparent, form.m_Chart.BackColor);
            Assert.Equal(Color.FromArgb(1, 2, 3), form.m_Chart.Legends[0].BackColor);
        }

        [Fact]
        public void SetAxisLabelStyleAndTitle()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 3);
            control.SetAxisLabelStyle(wnd, true, -45);
            // The later call turns staggering off, but its angle of 91 does not take effect, so
            // the -45 from the first call remains.
            control.SetAxisLabelStyle(wnd, false, 91);
            // An empty Y title keeps "Sales". The X title also renames legend column 1 and the
            // tooltip prefix of point "A", which was added before the title changed.
            control.SetAxisLabelTitle(wnd, "Month", "");
            ChartArea area = form.m_Chart.ChartAreas[0];
            Assert.False(area.AxisX.LabelStyle.IsStaggered);
            Assert.Equal(-45, area.AxisX.LabelStyle.Angle);
            Assert.Equal(new[] { "Month", "Sales" }, new[] { area.AxisX.Title, area.AxisY.Title });
            Assert.Equal("Month", form.m_Chart.Legends[0].CellColumns[1].HeaderText);
            Assert.Equal("Month: A\nSales: 3\nPercentage: #PERCENT{P0}", form.m_Chart.Series[0].Points[0].ToolTip);
        }

        [Fact]
        public void SetChartTipAndColor_ChangeOnlyTheLastPoint()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 3);
            control.SetChartIntData(wnd, "B", 4);
            // Index -1 addresses the last point. The index-0 calls change nothing, so point 0
            // keeps its generated tooltip and has no colour of its own.
            control.SetChartTip(wnd, -1, "tip");
            control.SetChartColor(wnd, -1, Color.Red.ToArgb());
            control.SetChartTip(wnd, 0, "ignored");
            control.SetChartColor(wnd, 0, Color.Blue.ToArgb());
            DataPointCollection points = form.m_Chart.Series[0].Points;
            Assert.Equal("tip", points[1].ToolTip);
            Assert.Equal(Color.Red.ToArgb(), points[1].Color.ToArgb());
            Assert.StartsWith("Region: A", points[0].ToolTip);
            Assert.True(points[0].Color.IsEmpty);
        }

        [Fact]
        public void SaveImage_WritesTheChartAndTheSaveButtonAsksForAPath()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            control.SetChartIntData(wnd, "A", 3);
            string png = Path.Combine(Path.GetTempPath(), "gvchart-job.png");
            // The .png suffix selects the format, and the asserts check both the format and that
            // the image matches the chart's pixel size.
            control.SaveImage(wnd, false, png);
            using (Image image = Image.FromFile(png))
            {
                Assert.Equal(form.m_Chart.Size, image.Size);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, image.RawFormat.Guid);
            }

            string jpg = Path.Combine(Path.GetTempPath(), "gvchart-button.jpg");
            File.Delete(jpg);
            // Modal runs the click and hands the dialog it opens to the callback. The callback
            // types the path into the editable file-name combo and presses Save.
            Modal(() => form.m_SaveImageButton.PerformClick(), dialog =>
            {
                Control name = Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = jpg;
                Descendants(dialog).OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            // The file starts with the same two bytes that the jpg entry in
            // SaveImage_FormatFollowsTheCaseSensitiveSuffix expects.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(jpg).Take(2));
        }

        [Fact]
        public void CopyButton_PutsTheChartOnTheClipboard()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            Show(control, wnd);
            // "PIXMAP" is missing among the clipboard targets before the copy button is pressed
            // and present after it.
            Assert.DoesNotContain("PIXMAP", ClipboardTargets());
            form.m_CopyButton.PerformClick();
            Assert.Contains("PIXMAP", ClipboardTargets());
        }

        [Fact]
        public void PrintImage_ShowsPreviewAndPrintDialogs()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd);
            Show(control, wnd);
            Form shown = null;
            // PrintImage with true opens a PrintPreviewDialog, and the callback closes it at once.
            Modal(() => control.PrintImage(wnd, true), dialog => { shown = dialog; dialog.Close(); });
            Assert.IsType<PrintPreviewDialog>(shown);
            string pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            int before = Directory.Exists(pdf) ? Directory.GetFiles(pdf).Length : 0;
            // The toolbar print button opens a dialog that is confirmed with OK. The test then
            // waits for one new file in the PDF folder under the user profile, checking up to 600
            // times at 100 ms each, about a minute.
            Modal(() => form.m_PrintButton.PerformClick(), dialog => Descendants(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick());
            for (int i = 0; i < 600 && (!Directory.Exists(pdf) || Directory.GetFiles(pdf).Length == before); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal(before + 1, Directory.GetFiles(pdf).Length);
        }

        [Fact]
        public void ViewMenu_TogglesTitleLegendLabelsAndIgnoreEmpty()
        {
            ChartControl control = Init();
            long wnd;
            ChartForm form = Open(control, out wnd, type: GV_CHART_TYPE.GV_CHART_TYPE_PIE);
            control.SetTitle(wnd, "T");
            // Point "A" is zero, so with ignore-empty on it is left out and only "B" is drawn, as
            // Assert.Single shows.
            control.SetChartIntData(wnd, "A", 0);
            control.SetChartIntData(wnd, "B", 2);
            Chart chart = form.m_Chart;
            form.m_TitleItem.PerformClick();
            form.m_LegendItem.PerformClick();
            Assert.False(chart.Titles[0].Visible);
            Assert.False(chart.Legends[0].Enabled);
            // Clicking m_NameItem takes the #VALX name part out of the label and leaves value and
            // percentage.
            form.m_NameItem.PerformClick();
            Assert.Equal("#VAL ( #PERCENT{P0})", chart.Series[0].Label);
            Assert.Single(chart.Series[0].Points);
            Field<ToolStripMenuItem>(form, "m_IgrEmpty").PerformClick();
            // Unchecking m_IgrEmpty redraws the zero point, so both names appear again in the
            // order they were added.
            Assert.Equal(new[] { "A", "B" }, chart.Series[0].Points.Select(p => p.AxisLabel));
        }
    }
}
