/*
 * Hosts a chart in a window that another program drives through public methods and a Win32 event
 * handle. The constructor localizes captions from a comma-separated string, builds one or several
 * series, and picks the type, 3D mode and visible content from its arguments. Single-series data
 * arrives through AddChartData or AddChartIntData. When "ignore empty" is on, zero values are held
 * back in m_EmptyDataList, and m_DataIndexList maps each shown point to its position in the order
 * added. The type and 3D combos drive UpdateChartType, UpdateTypeComplete and UpdateContentTip,
 * which rebuild series types, menu state and labels. Clicks, the up-level button and closing are
 * reported by writing into host-supplied pointers and then signalling m_hCallbackEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Runtime.InteropServices;

namespace GVChartControl
{
	public class ChartForm : Form
	{
		/// <summary>
		/// Signals a Win32 event handle, waking whatever waits on m_hCallbackEvent after the event
		/// fields have been written.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "SetEvent")]
		private static extern bool SetEvent(IntPtr hEvent);

		public ChartForm()
		{
		}

		/// <summary>
		/// InitializeComponent must run before any control is touched. A zero iParentWnd leaves
		/// m_hParentWnd as IntPtr.Zero. dwContentMask is read as GV_CHART_CONTENT bits.
		/// </summary>
		public ChartForm(ref long iParentWnd, ref int iSeriesCount, ref String strControlString, ref long iDefaultType, bool bShowToolbar, bool bSet3D, ref long dwContentMask)
		{
			m_DataNameList = new List<string>();
			m_hSetParent = IntPtr.Zero;
			m_hParentWnd = IntPtr.Zero;
			if (iParentWnd != 0)
			{
				m_hParentWnd = (IntPtr)iParentWnd;
			}
			m_bClickNext = false;
			m_iDefaultType = (int)iDefaultType;
			m_fAxisPos = 0.5;
			m_bSetMaxSize = false;

			InitializeComponent();

			// Captions are replaced only when at least 18 fields are present; with fewer, the
			// designer texts stay. Fields 14 and 15 are the X and Y axis titles, and fields past
			// 17 are ignored.
			String[] strlistString = strControlString.Split(',');
			if(strlistString.Length>=18)
			{
				m_3DComboBox.Items[0]		= strlistString[0];
				m_3DComboBox.Items[1]		= strlistString[1];
				m_TypeComboBox.Items[0]		= strlistString[2];
				m_TypeComboBox.Items[1]		= strlistString[3];
				m_TypeComboBox.Items[2]		= strlistString[4];
				m_SaveImageButton.Text		= strlistString[5];
				m_CopyButton.Text			= strlistString[6];
				m_PreviewButton.Text		= strlistString[7];
				m_PrintButton.Text			= strlistString[8];
				m_UpLevelButton.Text		= strlistString[9];
				m_toolStripDropDownButton.Text	= strlistString[10];
				m_TitleItem.Text			= strlistString[11];
				m_LabelItem.Text			= strlistString[12];
				m_LegendItem.Text			= strlistString[13];
				m_PercentageItem.Text		= strlistString[16];
				m_IgrEmpty.Text				= strlistString[17];

				// Column 3 is the percentage column in the designer's order: symbol, name, count,
				// percent.
				m_Chart.Legends[0].CellColumns[3].HeaderText = m_PercentageItem.Text;
				// Runs before the toolbar-less branch below, which removes legend columns 2 and 3
				// and clears the header of column 1.
				SetAxisLabelTitle(strlistString[14],strlistString[15]);
			}

			if(iSeriesCount>1)
			{
				//multi series ,disable label show name and percent
				m_NameItem.Enabled = false;
				m_PercentageItem.Enabled = false;
				// With several series the pie entry is dropped, leaving only indexes 0 and 1 valid
				// for the type combo.
				m_TypeComboBox.Items.RemoveAt((int)GV_CHART_TYPE.GV_CHART_TYPE_PIE);

				// The designer's single series is dropped, so the chart ends up holding exactly
				// iSeriesCount series.
				m_Chart.Series.RemoveAt(0);
				for(int i=0;i<iSeriesCount;i++)
				{
					Series s = new Series();
					s.CustomProperties = "DrawingStyle = Cylinder";
					m_Chart.Series.Add(s);
				}
			}

			this.Font = SystemFonts.DefaultFont;
			m_Chart.Legends[0].Font = SystemFonts.DefaultFont;
			m_Chart.Legends[0].TitleFont = SystemFonts.DefaultFont;
			m_Chart.Titles[0].Font = new Font(SystemFonts.DefaultFont.FontFamily, 14, FontStyle.Bold);
			m_Chart.Titles[0].ForeColor = Color.Green;
			m_Chart.ChartAreas[0].AxisX.TitleFont = new Font(SystemFonts.DefaultFont.FontFamily,12, FontStyle.Bold);
			m_Chart.ChartAreas[0].AxisY.TitleFont = new Font(SystemFonts.DefaultFont.FontFamily,12, FontStyle.Bold);
			m_Chart.ChartAreas[0].AxisX.TitleForeColor = Color.Green;
			m_Chart.ChartAreas[0].AxisY.TitleForeColor = Color.Green;
			for (int i = 0; i < m_Chart.Series.Count; i++)
			{
				m_Chart.Series[i].Font = SystemFonts.DefaultFont;
			}
			// Until the host sets this handle, no click, up-level or close event is reported.
			m_hCallbackEvent = IntPtr.Zero;

			// Setting the index raises the 3D handler, which reads the type combo before any type
			// has been selected.
			if (bSet3D)
			{
				m_3DComboBox.SelectedIndex = 0;
			}
			else
			{
				m_3DComboBox.SelectedIndex = 1;
			}

			// Raises the type handler for every series. With several series the combo holds only
			// two items, so m_iDefaultType must be 0 or 1 there, or the combo throws.
			m_TypeComboBox.SelectedIndex = m_iDefaultType;

			m_bShowToolbar = bShowToolbar;
			// Without a toolbar, zero values are charted like any other. The chart moves to the
			// top-left corner, and the legend keeps only its symbol and name columns.
			if (!m_bShowToolbar)
			{
				m_toolStrip.Visible = false;
				m_IgrEmpty.Checked = false;
				m_Chart.Location = new Point(0, 0);
				m_Chart.Legends[0].CellColumns.RemoveAt(3);
				m_Chart.Legends[0].CellColumns.RemoveAt(2);
				m_Chart.Legends[0].CellColumns[1].HeaderText = "";
			}

			// Name and percent are read from the mask only for a single series. If the LABEL bit
			// is missing, all three label items are unchecked whatever other bits say; for
			// example, VALUE without LABEL leaves count unchecked.
			GV_CHART_CONTENT dwMask = (GV_CHART_CONTENT)dwContentMask;
			if (iSeriesCount == 1)
			{
				if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_NAME) == GV_CHART_CONTENT.GV_CHART_CONTENT_NAME)
				{
					m_NameItem.Checked = true;
				}
				else
				{
					m_NameItem.Checked = false;
				}
				if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_PERCENT) == GV_CHART_CONTENT.GV_CHART_CONTENT_PERCENT)
				{
					m_PercentageItem.Checked = true;
				}
				else
				{
					m_PercentageItem.Checked = false;
				}
			}
			if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_VALUE) == GV_CHART_CONTENT.GV_CHART_CONTENT_VALUE)
			{
				m_CountItem.Checked = true;
			}
			else
			{
				m_CountItem.Checked = false;
			}
			if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_TITLE) == GV_CHART_CONTENT.GV_CHART_CONTENT_TITLE)
			{
				m_TitleItem.Checked = true;
			}
			else
			{
				m_TitleItem.Checked = false;
			}
			if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_LABEL) != GV_CHART_CONTENT.GV_CHART_CONTENT_LABEL)
			{
				m_NameItem.Checked = false;
				m_CountItem.Checked = false;
				m_PercentageItem.Checked = false;
			}
			if ((dwMask & GV_CHART_CONTENT.GV_CHART_CONTENT_LEGEND) == GV_CHART_CONTENT.GV_CHART_CONTENT_LEGEND)
			{
				m_LegendItem.Checked = true;
			}
			else
			{
				m_LegendItem.Checked = false;
			}
			// Applies legend and title visibility and rebuilds every series label from the menu
			// state just set.
			UpdateContent(true);
		}

		private void ChartForm_Load(object sender, EventArgs e)
		{
			if (m_bShowToolbar)
			{
				// 50 pixels of the outer window height are left for the toolbar, matching
				// ChartForm_SizeChanged.
				m_Chart.Size = new Size(Size.Width, Size.Height - 50);
			}
			else
			{
				m_Chart.Size = new Size(Size.Width, Size.Height); 
			}

			int iwidth = 0;
			int iSelected = m_TypeComboBox.SelectedIndex;
			Graphics graphics = this.CreateGraphics();
			for (int i = 0; i < m_TypeComboBox.Items.Count; i++)
			{
				// Selecting each item to measure it fires the type handler every time; the type
				// selected before is restored below, as Load runs again when the window is recreated.
				m_TypeComboBox.SelectedIndex = i;
				SizeF sizeF = graphics.MeasureString(m_TypeComboBox.Text, m_TypeComboBox.Font);
				if (iwidth < (int)sizeF.Width)
				{
					iwidth = (int)sizeF.Width;
				}
			}
			m_TypeComboBox.SelectedIndex = iSelected;
			// The type combo is widened to the widest caption plus 30. For example, a widest
			// caption of 112 turns a 100-wide combo into 142.
			if (iwidth + 30 > m_TypeComboBox.Width)
			{
				m_TypeComboBox.Width = iwidth + 30;
				m_TypeComboBox.DropDownWidth = m_TypeComboBox.Width;
			}

			// The form hides itself and leaves the taskbar as it loads.
			Hide();
			ShowInTaskbar = false; 
		}

		public void SetChartType(int iChartType)
		{
			// Raises the type handler. The index must exist in the combo, which has no pie entry
			// when there are several series.
			m_TypeComboBox.SelectedIndex = iChartType;
		}

		public void SetTitle(String strTitle)
		{
			m_Chart.Titles[0].Text = strTitle;
			// The Title menu item, and with it the title, is usable only while there is title text.
			if (strTitle != "")
			{
				m_TitleItem.Enabled = true;
			}
			else
			{
				m_TitleItem.Enabled = false;
			}
			// Only title and legend visibility are refreshed here; labels are not rebuilt.
			UpdateContent(false);
		}

		public void SetSeriesName(ref int wSeriesIndex, ref String strSeriesName)
		{
			// An index at or past the series count is ignored.
			if (wSeriesIndex < m_Chart.Series.Count)
			{
				m_Chart.Series[wSeriesIndex].Name = strSeriesName;
			}
		}

		/// <summary>
		/// Adds a named value to series 0. A zero while ignore-empty is checked is not charted: it
		/// is stored with its position in add order. On the first such zero, m_DataIndexList is
		/// seeded with 0..n-1 for the points already shown. For example, adding A=5, B=0, C=3
		/// charts A as point 0, holds B at 1, and charts C as point 1 with index-list entry 2.
		/// </summary>
		public void AddChartData(ref String strName, ref double fNumber)
		{
			if (fNumber == 0 && m_IgrEmpty.Checked)
			{
				if (m_EmptyDataList == null)
				{
					m_EmptyDataList = new List<EmptyData>();
				}
				if (m_DataIndexList == null)
				{
					m_DataIndexList = new List<int>();
					for (int i = 0; i < m_Chart.Series[0].Points.Count; i++)
					{
						m_DataIndexList.Add(i);
					}
				}

				EmptyData e = new EmptyData();
				e.m_nIndex = m_DataIndexList.Count + m_EmptyDataList.Count;
				e.m_strName = strName;

				m_EmptyDataList.Add(e);
			}
			else
			{
				if (m_DataIndexList != null && m_EmptyDataList != null)
				{
					m_DataIndexList.Add(m_DataIndexList.Count + m_EmptyDataList.Count);
				}
				m_Chart.Series[0].Points.AddXY(strName, fNumber);

				// #PERCENT{P0} is filled in by the chart when drawn, as the share of the series
				// total with no decimals. The name and count captions are copied now, and
				// SetAxisLabelTitle rewrites them later.
				m_Chart.Series[0].Points[m_Chart.Series[0].Points.Count - 1].ToolTip =
					m_NameItem.Text + ": " + strName +
					"\n" + m_CountItem.Text + ": " + fNumber +
					"\n" + m_PercentageItem.Text + ": #PERCENT{P0}";

				m_DataNameList.Add(strName);
			}
		}

		/// <summary>
		/// Integer twin of AddChartData, with the same empty-value bookkeeping.
		/// </summary>
		public void AddChartIntData(ref String strName, ref int nNumber)
		{
			if (nNumber == 0 && m_IgrEmpty.Checked)
			{
				if (m_EmptyDataList == null)
				{
					m_EmptyDataList = new List<EmptyData>();
				}
				if (m_DataIndexList == null)
				{
					m_DataIndexList = new List<int>();
					for (int i = 0; i < m_Chart.Series[0].Points.Count; i++)
					{
						m_DataIndexList.Add(i);
					}
				}

				EmptyData e = new EmptyData();
				e.m_nIndex = m_DataIndexList.Count + m_EmptyDataList.Count;
				e.m_strName = strName;

				m_EmptyDataList.Add(e);
			}
			else
			{
				if (m_DataIndexList != null && m_EmptyDataList != null)
				{
					m_DataIndexList.Add(m_DataIndexList.Count + m_EmptyDataList.Count);
				}
				m_Chart.Series[0].Points.AddXY(strName, nNumber);

				m_Chart.Series[0].Points[m_Chart.Series[0].Points.Count - 1].ToolTip =
					m_NameItem.Text + ": " + strName +
					"\n" + m_CountItem.Text + ": " + nNumber +
					"\n" + m_PercentageItem.Text + ": #PERCENT{P0}";

				m_DataNameList.Add(strName);
			}
		}

		public void SetChartToolTip(ref String strTip)
		{
			// Targets the last charted point of series 0, so it belongs right after an add that
			// charted a point. A held-back zero adds no point, and an empty series gives index -1.
			m_Chart.Series[0].Points[m_Chart.Series[0].Points.Count - 1].ToolTip = strTip;
		}

		public void SetChartColor(ref int iARGB)
		{
			// The int is read as ARGB with alpha in the top byte, so an opaque colour is a
			// negative int.
			m_Chart.Series[0].Points[m_Chart.Series[0].Points.Count - 1].Color = Color.FromArgb(iARGB);
		}

		/// <summary>
		/// Each call adds one X-axis label one unit wide. Starting from m_fAxisPos = 0.5, the first
		/// label spans 0.5–1.5, the next 1.5–2.5, and so on. RemoveAllItems does not reset the
		/// position or clear these labels.
		/// </summary>
		public void SetChartDataLabel(ref String strLabel)
		{
			CustomLabel label = new CustomLabel();
			label.FromPosition = m_fAxisPos;
			label.Text = strLabel;
			m_fAxisPos = m_fAxisPos + 1;
			label.ToPosition = m_fAxisPos;
			m_Chart.ChartAreas[0].AxisX.Interval = 1;
			m_Chart.ChartAreas[0].AxisX.CustomLabels.Add(label);
		}

		public void SetChartFloatDataEx(ref int iSeriesIndex, ref double fNumber)
		{
			// Appends a plain Y value to any series. There is no name list or empty-value
			// handling, and an index past the count is ignored.
			if (iSeriesIndex < m_Chart.Series.Count)
			{
				m_Chart.Series[iSeriesIndex].Points.Add(fNumber);
			}
		}

		public void SetChartIntDataEx(ref int iSeriesIndex, ref int nNumber)
		{
			if (iSeriesIndex < m_Chart.Series.Count)
			{
				m_Chart.Series[iSeriesIndex].Points.Add(nNumber);
			}
		}

		/// <summary>
		/// Clears points in every series and empties the bookkeeping lists without nulling them, so
		/// ignore-empty tracking carries on for the next data.
		/// </summary>
		public void RemoveAllItems()
		{
			if (m_EmptyDataList != null)
			{
				m_EmptyDataList.Clear();
			}

			if (m_DataIndexList != null)
			{
				m_DataIndexList.Clear();
			}

			for (int i = 0; i < m_Chart.Series.Count; i++)
			{
				m_Chart.Series[i].Points.Clear();
			}
			m_DataNameList.Clear();
		}

		public void SetAxisLabelStyle(bool bStaggler,ref int iAngle)
		{
			m_Chart.ChartAreas[0].AxisX.LabelStyle.IsStaggered = bStaggler;
			// Stagger is always applied; an angle outside -90..90 is ignored and the previous
			// angle stays.
			if (iAngle >= -90 && iAngle <= 90)
			{
				m_Chart.ChartAreas[0].AxisX.LabelStyle.Angle = iAngle;
			}
		}

		/// <summary>
		/// An empty string leaves that axis, its menu caption and its legend header unchanged. If
		/// either title changes, every tooltip on series 0 is rebuilt from the point's axis label
		/// and first Y value.
		/// </summary>
		public void SetAxisLabelTitle(String strX, String strY)
		{
			if (strX != "")
			{
				m_NameItem.Text = strX;
				m_Chart.ChartAreas[0].AxisX.Title = strX;
				m_Chart.Legends[0].CellColumns[1].HeaderText = strX;
			}
			if (strY != "")
			{
				m_CountItem.Text = strY;
				m_Chart.ChartAreas[0].AxisY.Title = strY;
				// Without a toolbar the legend has no count column.
				if (m_Chart.Legends[0].CellColumns.Count > 2)
				{
					m_Chart.Legends[0].CellColumns[2].HeaderText = strY;
				}
			}

			if (strX != "" || strY != "")
			{
				for (int i = 0; i < m_Chart.Series[0].Points.Count; i++)
				{
					m_Chart.Series[0].Points[i].ToolTip =
						m_NameItem.Text + ": " + m_Chart.Series[0].Points[i].AxisLabel +
						"\n" + m_CountItem.Text + ": " + m_Chart.Series[0].Points[i].YValues[0] +
						"\n" + m_PercentageItem.Text + ": #PERCENT{P0}";
				}
			}
		}

		unsafe private void ChartForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is always cancelled, so the window is only hidden and can be shown again.
			// Event code 0 reports the close.
			e.Cancel = true;

			// Whenever the handle is non-zero, the three pointers must point to writable memory.
			// They are written before SetEvent so the woken side reads complete values.
			if (m_hCallbackEvent != IntPtr.Zero)
			{
				*m_pEventWnd = (long)m_hStartHandle;
				*m_pEventIndex = 0;
				SetEvent(m_hCallbackEvent);
			}

			// A maximized window is restored to normal before hiding, and m_bSetMaxSize records
			// that it had been maximized.
			if (this.WindowState == FormWindowState.Maximized)
			{
				m_bSetMaxSize = true;
				this.WindowState = FormWindowState.Normal;
			}
			Hide();
			ShowInTaskbar = false; 
		}

		private void m_Chart_MouseMove(object sender, MouseEventArgs e)
		{
			HitTestResult result = m_Chart.HitTest(e.X, e.Y);

			// Shows the hand cursor under the same condition that lets a left click report event
			// 1: click-through is on, and the point, legend item or label has a positive first Y
			// value.
			if (m_bClickNext
				&& (result.ChartElementType == ChartElementType.DataPoint
				|| result.ChartElementType == ChartElementType.LegendItem
				|| result.ChartElementType == ChartElementType.DataPointLabel)
				&& result.Series != null
				&& result.Series.Points.Count > result.PointIndex
				&& result.Series.Points[result.PointIndex].YValues.Length > 0
				&& result.Series.Points[result.PointIndex].YValues[0] > 0)
			{
				this.Cursor = Cursors.Hand;
			}
			else
			{
				this.Cursor = Cursors.Default;
			}
		}

		unsafe private void m_Chart_MouseDown(object sender, MouseEventArgs e)
		{
			// Left clicks are ignored unless m_bClickNext is set; right clicks always go on.
			if (e.Button == MouseButtons.Left && m_bClickNext == false)
			{
				return;
			}

			HitTestResult result = m_Chart.HitTest(e.X, e.Y);

			if (result.ChartElementType == ChartElementType.DataPoint
				|| result.ChartElementType == ChartElementType.LegendItem
				|| result.ChartElementType == ChartElementType.DataPointLabel)
			{
				if (m_hCallbackEvent != IntPtr.Zero)
				{
					// Maps the shown point back to its position in add order, counting held-back
					// zeros. For example, with B=0 held back, clicking C (shown at 1) reports 2.
					// Without the index list, PointIndex is reported as is. The series is not
					// reported.
					if (m_DataIndexList != null && m_DataIndexList.Count > result.PointIndex)
					{
						*m_pClickIndex = m_DataIndexList[result.PointIndex];
					}
					else
					{
						*m_pClickIndex = result.PointIndex;
					}

					// Left clicks report code 1 only for positive values; right clicks report code
					// 3 for any value.
					if (e.Button == MouseButtons.Left)
					{
						if (result.Series != null
							&& result.Series.Points.Count > result.PointIndex
							&& result.Series.Points[result.PointIndex].YValues.Length > 0
							&& result.Series.Points[result.PointIndex].YValues[0] > 0)
						{
							*m_pEventWnd = (long)m_hStartHandle;
							*m_pEventIndex = 1;
							SetEvent(m_hCallbackEvent);
						}
					}
					else if (e.Button == MouseButtons.Right)
					{
						*m_pEventWnd = (long)m_hStartHandle;
						*m_pEventIndex = 3;
						SetEvent(m_hCallbackEvent);
					}
				}
			}
		}

		/// <summary>
		/// Reports code 2. The designer creates this button hidden.
		/// </summary>
		unsafe private void m_UpLevelButton_Click(object sender, EventArgs e)
		{
			if (m_hCallbackEvent != IntPtr.Zero)
			{
				*m_pEventWnd = (long)m_hStartHandle;
				*m_pEventIndex = 2;
				SetEvent(m_hCallbackEvent);
			}
		}

		private void m_3DComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The type combo index is read as a GV_CHART_TYPE. On the 3D combo, index 0 is 3D and
			// index 1 is 2D, in the designer's item order.
			GV_CHART_TYPE GChartType = (GV_CHART_TYPE)m_TypeComboBox.SelectedIndex;
            
			switch (m_3DComboBox.SelectedIndex)
			{
				case 0:
					m_Chart.ChartAreas[0].Area3DStyle.Enable3D = true;
					switch (GChartType)
					{
						// In 3D, lines show marker lines without markers; in 2D they get circle
						// markers instead.
						case GV_CHART_TYPE.GV_CHART_TYPE_LINE:
							for (int i = 0; i < m_Chart.Series.Count; i++)
							{
								m_Chart.Series[i]["ShowMarkerLines"] = "true";
								m_Chart.Series[i].MarkerStyle = MarkerStyle.None;
							}
							break;
						// Pie label items are usable only in 3D; in 2D all labels are turned off
						// through UpdateContentTip.
						case GV_CHART_TYPE.GV_CHART_TYPE_PIE:
							m_NameItem.Enabled = true;
							m_CountItem.Enabled = true;
							m_PercentageItem.Enabled = true;

							for (int i = 0; i < m_Chart.Series.Count; i++)
							{
								UpdateContentTip(ref i);
							}
							break;
						default:
							break;
					}
					break;

				case 1:
					m_Chart.ChartAreas[0].Area3DStyle.Enable3D = false;
					switch (GChartType)
					{
						case GV_CHART_TYPE.GV_CHART_TYPE_LINE:
							for (int i = 0; i < m_Chart.Series.Count; i++)
							{
								m_Chart.Series[i]["ShowMarkerLines"] = "false";
								m_Chart.Series[i].MarkerStyle = MarkerStyle.Circle;
							}
							break;
						case GV_CHART_TYPE.GV_CHART_TYPE_PIE:
							m_NameItem.Enabled = false;
							m_CountItem.Enabled = false;
							m_PercentageItem.Enabled = false;

							for (int i = 0; i < m_Chart.Series.Count; i++)
							{
								UpdateContentTip(ref i);
							}
							break;
						default:
							break;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Applies the selected type to one series. The 3D depth values are set on the shared chart
		/// area: 30 for a single-series column chart, 10 for line and 50 for pie.
		/// </summary>
		public void UpdateChartType(ref int iNumber)
		{
			m_Chart.Palette = ChartColorPalette.Pastel;
			m_Chart.Series[iNumber].Palette = ChartColorPalette.Pastel;
			GV_CHART_TYPE GChartType = (GV_CHART_TYPE)m_TypeComboBox.SelectedIndex;
			switch (GChartType)
			{
				case GV_CHART_TYPE.GV_CHART_TYPE_COLUMN:
					m_Chart.Series[iNumber].ChartType = SeriesChartType.Column;
					m_Chart.Series[iNumber].MarkerStyle = MarkerStyle.None;
					m_Chart.Series[iNumber]["ShowMarkerLines"] = "false";
					if (m_Chart.Series.Count > 1)
					{
						m_Chart.Series[iNumber].MarkerStyle = MarkerStyle.None;
					}
					else if(m_3DComboBox.SelectedIndex == 0)
					{
						m_Chart.ChartAreas[0].Area3DStyle.PointDepth = 30;
						m_Chart.ChartAreas[0].Area3DStyle.PointGapDepth = 30;
					}
					break;

				case GV_CHART_TYPE.GV_CHART_TYPE_LINE:
					m_Chart.Series[iNumber].ChartType = SeriesChartType.Line;
					if (m_3DComboBox.SelectedIndex == 0)
					{
						m_Chart.Series[iNumber]["ShowMarkerLines"] = "true";
					}
					else
					{
						m_Chart.Series[iNumber].MarkerStyle = MarkerStyle.Circle;
					}
					if (m_3DComboBox.SelectedIndex == 0)
					{
						m_Chart.ChartAreas[0].Area3DStyle.PointDepth = 10;
						m_Chart.ChartAreas[0].Area3DStyle.PointGapDepth = 10;
					}
					break;

				case GV_CHART_TYPE.GV_CHART_TYPE_PIE:
					m_Chart.Series[iNumber].ChartType = SeriesChartType.Pie;
					m_Chart.Series[iNumber].MarkerStyle = MarkerStyle.None;
					if (m_3DComboBox.SelectedIndex == 0)
					{
						m_Chart.ChartAreas[0].Area3DStyle.PointDepth = 50;
						m_Chart.ChartAreas[0].Area3DStyle.PointGapDepth = 50;
					}
					break;
			}
		}
		
		/// <summary>
		/// Follows UpdateChartType for all series and sets menu and legend state for the type, then
		/// rebuilds labels. Legends are enabled here directly, regardless of the Legend item's
		/// check.
		/// </summary>
		public void UpdateTypeComplete()
		{
			GV_CHART_TYPE GChartType = (GV_CHART_TYPE)m_TypeComboBox.SelectedIndex;
			m_CountItem.Enabled = true;
			m_PercentageItem.Enabled = true;

			switch (GChartType)
			{
				case GV_CHART_TYPE.GV_CHART_TYPE_COLUMN:
					{
						// Column and line charts show a legend only with more than one series, and
						// neither allows name labels.
						bool bMulti = false;
						if (m_Chart.Series.Count > 1)
						{
							bMulti = true;
						}
						m_LegendItem.Enabled = bMulti;
						for (int i = 0; i < m_Chart.Legends.Count; i++)
						{
							m_Chart.Legends[i].Enabled = bMulti;
						}
						m_NameItem.Enabled = false;
					}
					break;

				case GV_CHART_TYPE.GV_CHART_TYPE_LINE:
					{
						m_Chart.Palette = ChartColorPalette.Bright;
						bool bMulti = false;
						if (m_Chart.Series.Count > 1)
						{
							bMulti = true;
						}
						else
						{
							m_Chart.Series[0].Palette = ChartColorPalette.Bright;
						}	

						m_LegendItem.Enabled = bMulti;
						for (int i = 0; i < m_Chart.Legends.Count; i++)
						{
							m_Chart.Legends[i].Enabled = bMulti;
						}
						m_NameItem.Enabled = false;
					}
					break;

				// A pie always allows the legend. In 2D, every label item is disabled.
				case GV_CHART_TYPE.GV_CHART_TYPE_PIE:
					m_LegendItem.Enabled = true;
					for (int i = 0; i < m_Chart.Legends.Count; i++)
					{
						m_Chart.Legends[i].Enabled = true;
					}
					if (m_3DComboBox.SelectedIndex == 1)
					{						
						m_NameItem.Enabled = false;
						m_CountItem.Enabled = false;
						m_PercentageItem.Enabled = false;
					}
					else
					{
						m_NameItem.Enabled = true;
					}
					break;
			}
			for (int i = 0; i < m_Chart.Series.Count; i++)
			{
				UpdateContentTip(ref i);
			}
		}

		private void m_TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Every series must get its type before UpdateTypeComplete sets menu state and labels.
			for (int i = 0; i < m_Chart.Series.Count; i++)
			{
				UpdateChartType(ref i);
			}

			UpdateTypeComplete();
		}

		/// <summary>
		/// Builds the label format for one series from items that are both checked and enabled.
		/// Name, count and percent give "#VALX: #VAL ( #PERCENT{P0})"; percent alone gives "
		/// #PERCENT{P0}".
		/// </summary>
		public void UpdateContentTip(ref int iNumber)
		{
			String strLabel = "";
			bool bShowName = false;
			bool bShowCount = false;
			bool bShowPercent = false;

			if (m_NameItem.Checked && m_NameItem.Enabled)
			{
				bShowName = true;
			}
			if (m_CountItem.Checked && m_CountItem.Enabled)
			{
				bShowCount = true;
			}
			if (m_PercentageItem.Checked && m_PercentageItem.Enabled)
			{
				bShowPercent = true;
			}

			// With nothing to show, the label is cleared and pie labels are disabled; otherwise
			// pie labels are drawn outside the slices.
			if (bShowName == false && bShowCount == false && bShowPercent == false)
			{
				m_Chart.Series[iNumber].Label = "";
				m_Chart.Series[iNumber].LabelFormat = "";
				m_Chart.Series[iNumber]["PieLabelStyle"] = "Disabled";
				return;
			}
			else
			{
				m_Chart.Series[iNumber]["PieLabelStyle"] = "Outside";
			}

			if (bShowName)
			{
				strLabel = "#VALX";
			}
			if (bShowCount)
			{
				if (strLabel != "")
				{
					strLabel += ": ";
				}
				strLabel += "#VAL";
			}
			if (bShowPercent)
			{
				bool bShowPercentByK = false;
				if (strLabel != "")
				{
					bShowPercentByK = true;
					strLabel += " (";
				}
				strLabel += " #PERCENT{P0}";
				if (bShowPercentByK)
				{
					strLabel += ")";
				}
			}

			m_Chart.Series[iNumber].Label = strLabel;
		}

		/// <summary>
		/// The legend and title are shown only when their menu item is both enabled and checked.
		/// Only the first legend and title are affected.
		/// </summary>
		public void UpdateContent(bool bCheckContextTip)
		{
			if (m_LegendItem.Enabled)
			{
				if (m_LegendItem.Checked)
				{
					m_Chart.Legends[0].Enabled = true;
				}
				else
				{
					m_Chart.Legends[0].Enabled = false;
				}
			}
			else
			{
				m_Chart.Legends[0].Enabled = false;
			}

			if (m_TitleItem.Enabled)
			{
				if (m_TitleItem.Checked)
				{
					m_Chart.Titles[0].Visible = true;
				}
				else
				{
					m_Chart.Titles[0].Visible = false;
				}
			}
			else
			{
				m_Chart.Titles[0].Visible = false;
			}

			if (bCheckContextTip)
			{
				for (int i = 0; i < m_Chart.Series.Count; i++)
				{
					UpdateContentTip(ref i);
				}
			}
		}

		/// <summary>
		/// Size is the outer window size; the toolbar keeps a 50-pixel strip, as in Load.
		/// </summary>
		private void ChartForm_SizeChanged(object sender, EventArgs e)
		{
			if (m_bShowToolbar)
			{
				m_Chart.Size = new Size(Size.Width, Size.Height - 50);
			}
			else
			{
				m_Chart.Size = new Size(Size.Width, Size.Height);
			}
		}

		/// <summary>
		/// Toggles the check by hand, since the designer does not set CheckOnClick, then rebuilds
		/// all labels.
		/// </summary>
		private void LabelItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item.Checked)
			{
				item.Checked = false;
			}
			else
			{
				item.Checked = true;
			}

			for (int i = 0; i < m_Chart.Series.Count; i++)
			{
				UpdateContentTip(ref i);
			}
			
		}

		/// <summary>
		/// Shared by the Title and Legend items; refreshes visibility only.
		/// </summary>
		private void m_Label_Menu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item.Checked)
			{
				item.Checked = false;
			}
			else
			{
				item.Checked = true;
			}

			UpdateContent(false);
		}

		public void CheckIgrEmpty()
		{
			// When every value added so far was held back as zero, series 0 is empty. Turning
			// ignore-empty off then charts the zeros. The handler does not read its EventArgs, so
			// null is passed.
			if (m_Chart.Series[0].Points.Count == 0 && m_IgrEmpty.Checked)
			{
				m_IgrEmpty_Click(m_IgrEmpty, null);
			}
		}

		private void m_IgrEmpty_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item.Checked)
			{
				item.Checked = false;
			}
			else
			{
				item.Checked = true;
			}

			// Turning on moves every zero point of series 0 into m_EmptyDataList with its current
			// index, and records the other indices. Values [4,0,7,0] give held indices {1,3},
			// index list [0,2] and chart [4,7].
			if (item.Checked)
			{
				if (m_EmptyDataList == null)
				{
					m_EmptyDataList = new List<EmptyData>();
				}

				if (m_DataIndexList == null)
				{
					m_DataIndexList = new List<int>();
				}

				List<int> nList = new List<int>();

				for (int i = 0; i < m_Chart.Series[0].Points.Count; i++)
				{
					if (m_Chart.Series[0].Points[i].YValues[0] == 0)
					{
						EmptyData data = new EmptyData();
						data.m_nIndex = i;
						data.m_strName = m_DataNameList[i];
						m_EmptyDataList.Add(data);
						nList.Add(i);
					}
					else
					{
						m_DataIndexList.Add(i);
					}
				}

				// Removal runs from the highest index down so earlier indices stay valid: 3 is
				// removed, then 1.
				for (int i = nList.Count - 1; i >= 0; i--)
				{
					m_Chart.Series[0].Points.RemoveAt(nList[i]);
					m_DataNameList.RemoveAt(nList[i]);
				}
			}
			else
			{
				if (m_EmptyDataList != null && m_EmptyDataList.Count > 0)
				{
					// Held zeros are stored in ascending position, so inserting them in list order
					// puts each back in place: [4,7] becomes [4,0,7], then [4,0,7,0].
					for (int i = 0; i < m_EmptyDataList.Count; i++)
					{
						EmptyData data = m_EmptyDataList[i];
						m_Chart.Series[0].Points.InsertXY(data.m_nIndex, data.m_strName, 0);
						m_Chart.Series[0].Points[data.m_nIndex].ToolTip =
							m_NameItem.Text + ": " + data.m_strName +
							"\n" + m_CountItem.Text + ": " + m_Chart.Series[0].Points[data.m_nIndex].YValues[0] +
							"\n" + m_PercentageItem.Text + ": #PERCENT{P0}";
						m_DataNameList.Insert(data.m_nIndex, data.m_strName);
					}

					for(int i=0;i<m_Chart.Series.Count;i++)
					{
						UpdateContentTip(ref i);
					}
				}
				// Nulling both lists makes clicks report PointIndex directly, and the next zero
				// reseeds them.
				if (m_EmptyDataList != null)
				{
					m_EmptyDataList.Clear();
					m_EmptyDataList = null;
				}
				if (m_DataIndexList != null)
				{
					m_DataIndexList.Clear();
					m_DataIndexList = null;
				}
			}			
		}

		private void ChartForm_Shown(object sender, EventArgs e)
		{
			m_Chart.Show();
			// Restores the default type if it was changed before the window first appeared.
			// Setting the same index raises no change event.
			m_TypeComboBox.SelectedIndex = m_iDefaultType;		
		}

		private void m_PreviewButton_Click(object sender, System.EventArgs e)
		{
			m_Chart.Printing.PrintPreview();
		}

		private void m_PrintButton_Click(object sender, System.EventArgs e)
		{
			// Passing true shows the print dialog first.
			m_Chart.Printing.Print(true);
		}

		/// <summary>
		/// The format comes from the path's ending, checked case-sensitively; any other ending
		/// saves as BMP. For .emf, the filter index picks the variant: 3 dual, 4 plus, 5 plain. A
		/// path passed without the dialog keeps index 3, so it saves as EMF dual.
		/// </summary>
		public void SaveImage(bool bShowPathDialog, String strPath)
		{
			int nFilterIndex = 3;
			if (bShowPathDialog)
			{
				SaveFileDialog dialog = new SaveFileDialog();
				dialog.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|EMF-Dual (*.emf)|*.emf|EMF-Plus (*.emf)|*.emf|EMF (*.emf)|*.emf|PNG (*.png)|*.png|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
				dialog.FilterIndex = 2;
				dialog.RestoreDirectory = true;

				// A cancelled dialog keeps the passed path, so with null nothing is saved.
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					strPath = dialog.FileName;
					nFilterIndex = dialog.FilterIndex;					
				}
			}

			if (strPath != null && strPath != "")
			{
				ChartImageFormat imageFormat = ChartImageFormat.Bmp;
				if (strPath.EndsWith("bmp"))
				{
					imageFormat = ChartImageFormat.Bmp;
				}
				else if (strPath.EndsWith("jpg"))
				{
					imageFormat = ChartImageFormat.Jpeg;
				}
				else if (strPath.EndsWith("emf") && nFilterIndex == 3)
				{
					imageFormat = ChartImageFormat.EmfDual;
				}
				else if (strPath.EndsWith("emf") && nFilterIndex == 4)
				{
					imageFormat = ChartImageFormat.EmfPlus;
				}
				else if (strPath.EndsWith("emf"))
				{
					imageFormat = ChartImageFormat.Emf;
				}
				else if (strPath.EndsWith("gif"))
				{
					imageFormat = ChartImageFormat.Gif;
				}
				else if (strPath.EndsWith("png"))
				{
					imageFormat = ChartImageFormat.Png;
				}
				else if (strPath.EndsWith("tif"))
				{
					imageFormat = ChartImageFormat.Tiff;
				}
				
				m_Chart.SaveImage(strPath, imageFormat);
			}
		}

		/// <summary>
		/// Passes no path, so only a file picked in the dialog is written.
		/// </summary>
		private void M_SaveImageButton_Click(object sender, System.EventArgs e)
		{
			SaveImage(true, null);
		}

		private void m_CopyButton_Click(object sender, System.EventArgs e)
		{
			// The chart is rendered as BMP into memory, and a Bitmap decoded from that stream goes
			// to the clipboard.
			MemoryStream MemStream = new MemoryStream();
			m_Chart.SaveImage(MemStream, ImageFormat.Bmp);

			Bitmap bitmap = new Bitmap(MemStream);
			Clipboard.SetDataObject(bitmap);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.DataVisualization.Charting.Chart m_Chart;
		private System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripButton m_UpLevelButton;
		public System.Windows.Forms.ToolStripComboBox m_TypeComboBox;
		public System.Windows.Forms.ToolStripButton m_SaveImageButton;
		public System.Windows.Forms.ToolStripButton m_CopyButton;
		public System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButton;
		public System.Windows.Forms.ToolStripButton m_PreviewButton;
		public System.Windows.Forms.ToolStripButton m_PrintButton;
		public System.Windows.Forms.ToolStripMenuItem m_LegendItem;
		public System.Windows.Forms.ToolStripMenuItem m_TitleItem;
		private System.Windows.Forms.ToolStripComboBox m_3DComboBox;
		public System.Windows.Forms.ToolStripSeparator m_UpLevelSeparator;
		private System.Windows.Forms.ToolStripMenuItem m_LabelItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem m_IgrEmpty;
		public System.Windows.Forms.ToolStripMenuItem m_NameItem;
		public System.Windows.Forms.ToolStripMenuItem m_CountItem;
		public System.Windows.Forms.ToolStripMenuItem m_PercentageItem;

		/// <summary>
		/// Later code depends on the order set here: legend columns are symbol, name, count,
		/// percent; type items are Column, Line, Pie; 3D items are 3D, 2D. The chart sits below the
		/// 25-pixel toolbar.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellColumn1 = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
			System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellColumn2 = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
			System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellColumn3 = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
			System.Windows.Forms.DataVisualization.Charting.LegendCellColumn legendCellColumn4 = new System.Windows.Forms.DataVisualization.Charting.LegendCellColumn();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
			this.m_Chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.m_toolStrip = new System.Windows.Forms.ToolStrip();
			this.m_SaveImageButton = new System.Windows.Forms.ToolStripButton();
			this.m_CopyButton = new System.Windows.Forms.ToolStripButton();
			this.m_PreviewButton = new System.Windows.Forms.ToolStripButton();
			this.m_PrintButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_UpLevelButton = new System.Windows.Forms.ToolStripButton();
			this.m_UpLevelSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.m_3DComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.m_TypeComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.m_toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_TitleItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_LegendItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_LabelItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_NameItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_CountItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_PercentageItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.m_IgrEmpty = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.m_Chart)).BeginInit();
			this.m_toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Chart
			// 
			this.m_Chart.BackColor = System.Drawing.Color.AliceBlue;
			this.m_Chart.BorderSkin.BackColor = System.Drawing.Color.Transparent;
			chartArea1.Area3DStyle.Enable3D = true;
			chartArea1.Area3DStyle.Inclination = 50;
			chartArea1.Area3DStyle.IsClustered = true;
			chartArea1.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
			chartArea1.Area3DStyle.PointDepth = 30;
			chartArea1.Area3DStyle.PointGapDepth = 30;
			chartArea1.Area3DStyle.WallWidth = 3;
			chartArea1.AxisX.Interval = 1D;
			chartArea1.AxisX.LabelAutoFitMinFontSize = 8;
			chartArea1.AxisX.LabelAutoFitStyle = ((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles)((((((System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.IncreaseFont | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.DecreaseFont) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.StaggeredLabels) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep30) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep45) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.LabelsAngleStep90) 
            | System.Windows.Forms.DataVisualization.Charting.LabelAutoFitStyles.WordWrap));
			chartArea1.AxisX.LineColor = System.Drawing.Color.Gray;
			chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX.MajorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX.MinorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX2.MajorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisX2.MinorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
			chartArea1.AxisY.IsLabelAutoFit = false;
			chartArea1.AxisY.LineColor = System.Drawing.Color.Gray;
			chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY.MajorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY.MinorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY2.MajorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY2.MinorTickMark.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.BackColor = System.Drawing.Color.Transparent;
			chartArea1.Name = "ChartArea1";
			this.m_Chart.ChartAreas.Add(chartArea1);
			legend1.BackColor = System.Drawing.Color.MintCream;
			legend1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			legend1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
			legendCellColumn1.ColumnType = System.Windows.Forms.DataVisualization.Charting.LegendCellColumnType.SeriesSymbol;
			legendCellColumn1.Name = "Color";
			legendCellColumn1.Text = "";
			legendCellColumn2.Name = "Name";
			legendCellColumn2.Text = "#VALX";
			legendCellColumn3.Name = "Count";
			legendCellColumn3.Text = "#VAL";
			legendCellColumn4.Name = "Percetage";
			legendCellColumn4.Text = "#PERCENT";
			legend1.CellColumns.Add(legendCellColumn1);
			legend1.CellColumns.Add(legendCellColumn2);
			legend1.CellColumns.Add(legendCellColumn3);
			legend1.CellColumns.Add(legendCellColumn4);
			legend1.HeaderSeparator = System.Windows.Forms.DataVisualization.Charting.LegendSeparatorStyle.ThickLine;
			legend1.ItemColumnSeparator = System.Windows.Forms.DataVisualization.Charting.LegendSeparatorStyle.ThickLine;
			legend1.Name = "Legend1";
			this.m_Chart.Legends.Add(legend1);
			this.m_Chart.Location = new System.Drawing.Point(1, 26);
			this.m_Chart.Name = "m_Chart";
			this.m_Chart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
			this.m_Chart.RightToLeft = System.Windows.Forms.RightToLeft.No;
			series1.ChartArea = "ChartArea1";
			series1.CustomProperties = "DrawingStyle=Cylinder";
			series1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
			series1.LabelBackColor = System.Drawing.Color.Transparent;
			series1.LabelBorderColor = System.Drawing.Color.Transparent;
			series1.LabelBorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
			series1.Legend = "Legend1";
			series1.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
			series1.Name = "Series1";
			series1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
			series1.SmartLabelStyle.CalloutStyle = System.Windows.Forms.DataVisualization.Charting.LabelCalloutStyle.None;
			series1.SmartLabelStyle.MaxMovingDistance = 60D;
			this.m_Chart.Series.Add(series1);
			this.m_Chart.Size = new System.Drawing.Size(792, 544);
			this.m_Chart.TabIndex = 0;
			this.m_Chart.Text = "chart1";
			title1.BorderWidth = 2;
			title1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			title1.Name = "Title1";
			this.m_Chart.Titles.Add(title1);
			this.m_Chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_Chart_MouseMove);
			this.m_Chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_Chart_MouseDown);
			// 
			// m_toolStrip
			// 
			this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_SaveImageButton,
            this.m_CopyButton,
            this.m_PreviewButton,
            this.m_PrintButton,
            this.toolStripSeparator1,
            this.m_UpLevelButton,
            this.m_UpLevelSeparator,
            this.m_3DComboBox,
            this.m_TypeComboBox,
            this.m_toolStripDropDownButton});
			this.m_toolStrip.Location = new System.Drawing.Point(0, 0);
			this.m_toolStrip.Name = "m_toolStrip";
			this.m_toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.m_toolStrip.Size = new System.Drawing.Size(792, 25);
			this.m_toolStrip.TabIndex = 5;
			this.m_toolStrip.Text = "toolStrip1";
			// 
			// m_SaveImageButton
			// 
			this.m_SaveImageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_SaveImageButton.Image = ((System.Drawing.Image)(resources.GetObject("m_SaveImageButton.Image")));
			this.m_SaveImageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_SaveImageButton.Name = "m_SaveImageButton";
			this.m_SaveImageButton.Size = new System.Drawing.Size(23, 22);
			this.m_SaveImageButton.Text = "Save Image";
			this.m_SaveImageButton.Click += new System.EventHandler(this.M_SaveImageButton_Click);
			// 
			// m_CopyButton
			// 
			this.m_CopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_CopyButton.Image = ((System.Drawing.Image)(resources.GetObject("m_CopyButton.Image")));
			this.m_CopyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_CopyButton.Name = "m_CopyButton";
			this.m_CopyButton.Size = new System.Drawing.Size(23, 22);
			this.m_CopyButton.Text = "Copy Image";
			this.m_CopyButton.Click += new System.EventHandler(this.m_CopyButton_Click);
			// 
			// m_PreviewButton
			// 
			this.m_PreviewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_PreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("m_PreviewButton.Image")));
			this.m_PreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_PreviewButton.Name = "m_PreviewButton";
			this.m_PreviewButton.Size = new System.Drawing.Size(23, 22);
			this.m_PreviewButton.Text = "Preview";
			this.m_PreviewButton.Click += new System.EventHandler(this.m_PreviewButton_Click);
			// 
			// m_PrintButton
			// 
			this.m_PrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_PrintButton.Image = ((System.Drawing.Image)(resources.GetObject("m_PrintButton.Image")));
			this.m_PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_PrintButton.Name = "m_PrintButton";
			this.m_PrintButton.Size = new System.Drawing.Size(23, 22);
			this.m_PrintButton.Text = "Print";
			this.m_PrintButton.Click += new System.EventHandler(this.m_PrintButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// m_UpLevelButton
			// 
			this.m_UpLevelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_UpLevelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_UpLevelButton.Image")));
			this.m_UpLevelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_UpLevelButton.Name = "m_UpLevelButton";
			this.m_UpLevelButton.Size = new System.Drawing.Size(23, 22);
			this.m_UpLevelButton.Text = "Up one level";
			this.m_UpLevelButton.Visible = false;
			this.m_UpLevelButton.Click += new System.EventHandler(this.m_UpLevelButton_Click);
			// 
			// m_UpLevelSeparator
			// 
			this.m_UpLevelSeparator.Name = "m_UpLevelSeparator";
			this.m_UpLevelSeparator.Size = new System.Drawing.Size(6, 25);
			this.m_UpLevelSeparator.Visible = false;
			// 
			// m_3DComboBox
			// 
			this.m_3DComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_3DComboBox.DropDownWidth = 75;
			this.m_3DComboBox.Items.AddRange(new object[] {
            "3D",
            "2D"});
			this.m_3DComboBox.Name = "m_3DComboBox";
			this.m_3DComboBox.Size = new System.Drawing.Size(75, 25);
			this.m_3DComboBox.SelectedIndexChanged += new System.EventHandler(this.m_3DComboBox_SelectedIndexChanged);
			// 
			// m_TypeComboBox
			// 
			this.m_TypeComboBox.AutoSize = false;
			this.m_TypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_TypeComboBox.Items.AddRange(new object[] {
            "Column",
            "Line",
            "Pie"});
			this.m_TypeComboBox.Name = "m_TypeComboBox";
			this.m_TypeComboBox.Size = new System.Drawing.Size(100, 24);
			this.m_TypeComboBox.SelectedIndexChanged += new System.EventHandler(this.m_TypeComboBox_SelectedIndexChanged);
			// 
			// m_toolStripDropDownButton
			// 
			this.m_toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.m_toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_TitleItem,
            this.m_LegendItem,
            this.m_LabelItem,
            this.toolStripSeparator2,
            this.m_IgrEmpty});
			this.m_toolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButton.Image")));
			this.m_toolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButton.Name = "m_toolStripDropDownButton";
			this.m_toolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
			this.m_toolStripDropDownButton.Text = "View";
			// 
			// m_TitleItem
			// 
			this.m_TitleItem.Checked = true;
			this.m_TitleItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_TitleItem.Enabled = false;
			this.m_TitleItem.Name = "m_TitleItem";
			this.m_TitleItem.Size = new System.Drawing.Size(182, 22);
			this.m_TitleItem.Text = "Title";
			this.m_TitleItem.Click += new System.EventHandler(this.m_Label_Menu_Click);
			// 
			// m_LegendItem
			// 
			this.m_LegendItem.Checked = true;
			this.m_LegendItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_LegendItem.Enabled = false;
			this.m_LegendItem.Name = "m_LegendItem";
			this.m_LegendItem.Size = new System.Drawing.Size(182, 22);
			this.m_LegendItem.Text = "Legend";
			this.m_LegendItem.Click += new System.EventHandler(this.m_Label_Menu_Click);
			// 
			// m_LabelItem
			// 
			this.m_LabelItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_NameItem,
            this.m_CountItem,
            this.m_PercentageItem});
			this.m_LabelItem.Name = "m_LabelItem";
			this.m_LabelItem.Size = new System.Drawing.Size(182, 22);
			this.m_LabelItem.Text = "Label";
			// 
			// m_NameItem
			// 
			this.m_NameItem.Name = "m_NameItem";
			this.m_NameItem.Size = new System.Drawing.Size(140, 22);
			this.m_NameItem.Text = "Name";
			this.m_NameItem.Click += new System.EventHandler(this.LabelItem_Click);
			// 
			// m_CountItem
			// 
			this.m_CountItem.Checked = true;
			this.m_CountItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_CountItem.Name = "m_CountItem";
			this.m_CountItem.Size = new System.Drawing.Size(140, 22);
			this.m_CountItem.Text = "Count";
			this.m_CountItem.Click += new System.EventHandler(this.LabelItem_Click);
			// 
			// m_PercentageItem
			// 
			this.m_PercentageItem.Name = "m_PercentageItem";
			this.m_PercentageItem.Size = new System.Drawing.Size(140, 22);
			this.m_PercentageItem.Text = "Percentage";
			this.m_PercentageItem.Click += new System.EventHandler(this.LabelItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
			// 
			// m_IgrEmpty
			// 
			this.m_IgrEmpty.Checked = true;
			this.m_IgrEmpty.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_IgrEmpty.Name = "m_IgrEmpty";
			this.m_IgrEmpty.Size = new System.Drawing.Size(182, 22);
			this.m_IgrEmpty.Text = "Ignore Empty Data";
			this.m_IgrEmpty.Click += new System.EventHandler(this.m_IgrEmpty_Click);
			// 
			// ChartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 566);
			this.Controls.Add(this.m_toolStrip);
			this.Controls.Add(this.m_Chart);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "ChartForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.ChartForm_Load);
			this.SizeChanged += new System.EventHandler(this.ChartForm_SizeChanged);
			this.Shown += new System.EventHandler(this.ChartForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChartForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.m_Chart)).EndInit();
			this.m_toolStrip.ResumeLayout(false);
			this.m_toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public IntPtr m_hParentWnd;
		public IntPtr m_hSetParent;
		/// <summary>
		/// Written as the window value in every reported event.
		/// </summary>
		public IntPtr m_hStartHandle;
		public bool m_bShowToolbar;
		public bool m_bChildStyle;
		/// <summary>
		/// Enables left-click reporting and the hand cursor.
		/// </summary>
		public bool m_bClickNext;
		public int m_iDefaultType;
		/// <summary>
		/// Left edge of the next custom X-axis label.
		/// </summary>
		public double m_fAxisPos;
		public IntPtr m_hCallbackEvent;
		/// <summary>
		/// Host memory written before each SetEvent. The event index is 0 for close, 1 for a left
		/// click on a positive point, 2 for up-level and 3 for a right click.
		/// </summary>
		public unsafe long* m_pEventWnd;
		public unsafe int* m_pEventIndex;
		/// <summary>
		/// Receives the clicked point's position in add order.
		/// </summary>
		public unsafe int* m_pClickIndex;
		/// <summary>
		/// Set when the window is closed while maximized.
		/// </summary>
		public bool m_bSetMaxSize;

		/// <summary>
		/// Zero values held out of series 0 with their positions in add order; null while nothing
		/// needs holding.
		/// </summary>
		public List<EmptyData> m_EmptyDataList;
		/// <summary>
		/// Entry i is the add-order position of shown point i of series 0; null means they match.
		/// </summary>
		public List<int> m_DataIndexList;
		/// <summary>
		/// Parallel to series 0 points, holding each charted point's name, so only the named add
		/// methods should add points to series 0.
		/// </summary>
		public List<String> m_DataNameList;
	}
}
