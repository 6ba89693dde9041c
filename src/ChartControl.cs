/*
 * Exposes chart windows to a COM host. InitChart stores a control name and a right-to-left choice,
 * and SetParentWnd then builds a ChartForm with them, registers it in g_ChartList under its window
 * handle and returns that handle. Every later call passes the handle back as a 64-bit integer, and
 * the call acts only when the handle is nonzero and still registered; otherwise it is silently
 * ignored. ShowChartWnd attaches child-style forms to their parent on first show and keeps a
 * maximized state across a hide and the next show. RemoveChartWnd disposes the form and drops its
 * entry, and the remaining methods forward settings and data to the matching form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GVChartControl
{
    /// Wraps a native window handle so it can be used as an owner window
    public class WindowWrapper : IWin32Window
    {
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

        private IntPtr _hwnd;
    }

    /// <summary>
    /// Bit flags meant to be combined: NAME with VALUE gives 0x003, LEGEND sits apart at 0x100,
    /// NONE is zero and ALL sets every one of the low 32 bits.
    /// </summary>
    public enum GV_CHART_CONTENT : long
    {
        GV_CHART_CONTENT_NONE   = 0X000L,
        GV_CHART_CONTENT_NAME   = 0X001L,
        GV_CHART_CONTENT_VALUE  = 0X002L,
        GV_CHART_CONTENT_PERCENT= 0X004L,
        GV_CHART_CONTENT_TITLE  = 0X008L,
        GV_CHART_CONTENT_LABEL  = 0X010L,
        GV_CHART_CONTENT_LEGEND = 0X100L,
        GV_CHART_CONTENT_ALL    = 0XFFFFFFFFL
    } ;

    /// <summary>
    /// The values follow in declaration order, so COLUMN is 0, LINE is 1 and PIE is 2.
    /// </summary>
    public enum GV_CHART_TYPE
    {
        GV_CHART_TYPE_COLUMN	= 0,
        GV_CHART_TYPE_LINE,
        GV_CHART_TYPE_PIE
    } ;

    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach this object only
    /// through the _Chart dispatch interface it implements, creating it by the ProgId or Guid given
    /// here.
    /// </summary>
    [ProgId("GVChartControl.ChartControl")]
    [Guid("34DB8D72-5C75-4AC6-A8A9-D2583906A123")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ChartControl : _Chart
    {
        /// <summary>
        /// Each instance has its own registry, so a handle returned by one ChartControl is never
        /// found by another.
        /// </summary>
        public ChartControl()
        {
            g_ChartList = new Dictionary<IntPtr, ChartForm>();
        }
        
        //------------------------------------------------------------------
        //property interface
        public bool g_bRTL;
        public String[] g_NameArray;                            //control name array
        /// <summary>
        /// Set by InitChart and passed by reference into each ChartForm that SetParentWnd builds.
        /// </summary>
        public String g_strControlString;

        /// <summary>
        /// Maps each live form's window handle, as returned by SetParentWnd, to the form; every
        /// other entry point resolves its iWnd argument here.
        /// </summary>
        public Dictionary<IntPtr, ChartForm> g_ChartList;
        /// <summary>
        /// Win32 SetParent, used by ShowChartWnd to place a child-style form inside the host's
        /// window; its return value, the previous parent, is not used.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        //------------------------------------------------------------------
        //Member Interface

        public void InitChart(string strControlName, bool bRTL)
        {
            // SetParentWnd reads both values, so this has to run first; forms created before it
            // get a null name and left-to-right layout.
            g_strControlString  = strControlName;
            g_bRTL              = bRTL;
        }

        /// <summary>
        /// The host's integers are cast to pointers and stored on the registered form, so the form
        /// holds the host's own memory locations rather than copies. The casts fix their sizes: a
        /// 64-bit slot for the window and 32-bit slots for the two indexes.
        /// </summary>
        public unsafe void SetEventHandle(Int64 iWnd,
                                          Int64 pCallbackEvent,
                                          Int64 pEventWnd,
                                          Int64 pEventIndex,
                                          Int64 pClickIndex)
        {
            IntPtr hWnd = (IntPtr)iWnd;
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                ChartForm chartForm = g_ChartList[hWnd];
                chartForm.m_hCallbackEvent = (IntPtr)pCallbackEvent;
                chartForm.m_pEventWnd = (Int64*)pEventWnd;
                chartForm.m_pEventIndex = (Int32*)pEventIndex;
                chartForm.m_pClickIndex = (Int32*)pClickIndex;
            }
        }

        /// <summary>
        /// Builds and configures one chart form, and the returned handle is the key for every later
        /// call. A child-style request with no parent window registers nothing and returns zero.
        /// </summary>
        public IntPtr SetParentWnd(Int64            iParentWnd,
                                                 Int32            iSeriesCount,
                                                 bool           bChildStyle,
                                                 bool           bShowToolbar,
                                                 bool           bSet3D,
                                                 Int64           iChartType,
                                                 Int64           dwContentMask)
        {
            /*as a child style, set Parent*/
            ChartForm chart = new ChartForm(ref iParentWnd, ref iSeriesCount, ref g_strControlString, ref iChartType, bShowToolbar, bSet3D, ref dwContentMask);

            // Both settings are needed: RightToLeft mirrors text and controls, and
            // RightToLeftLayout mirrors the form's layout only while RightToLeft is Yes.
            if (g_bRTL)
            {
                chart.RightToLeft = RightToLeft.Yes;
                chart.RightToLeftLayout = true;
            }

            // Set before the handle exists, as ChartForm_Load would set it: changing it there
            // recreates the window, which undoes SetParent and, under Mono, leaves the old one shown.
            chart.ShowInTaskbar = false;

            // A child-style form is not shown here; ShowChartWnd reparents and shows it later. The
            // other style is shown at once.
            if (bChildStyle)
            {
                chart.m_bChildStyle = true;
                // m_hParentWnd is whatever the ChartForm constructor kept from iParentWnd. The
                // form is made borderless and non-top-level so that it can sit inside the host's
                // window without a caption or frame.
                if (chart.m_hParentWnd != IntPtr.Zero)
                {
                    chart.FormBorderStyle = FormBorderStyle.None;
                    chart.TopLevel = false;
                    chart.ControlBox = false;
                }
                else
                {
                    // Child style needs a parent; without one the form is disposed unregistered and
                    // zero is returned, so the host gets no handle to drive.
                    chart.Dispose();
                    return IntPtr.Zero;
                }
            }
            else
            {
                chart.m_bChildStyle = false;
                if (chart.m_hParentWnd == IntPtr.Zero)
                {
                    chart.Show();
                }
                else
                {
                    // WindowWrapper lets the raw parent handle act as the owner, so the form stays
                    // above that window without becoming its child.
                    chart.Show(new WindowWrapper(chart.m_hParentWnd));
                }
            }

            /*add the Char to List*/
            g_ChartList.Add(chart.Handle, chart);

            // Reading Handle on the Add line forces window creation for the not-yet-shown child
            // style; Dictionary.Add throws if that handle is already registered. The same value is
            // kept in m_hStartHandle and returned as the host's key.
            chart.m_hStartHandle = chart.Handle;
            return chart.Handle;
        }

        /// <summary>
        /// Disposes the form before dropping its entry, so later calls with this handle fail the
        /// lookup and do nothing.
        /// </summary>
        public void RemoveChartWnd(Int64 iWnd)
        {
            IntPtr hWnd = (IntPtr)iWnd;
            //remove the chart window from the list
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].Dispose();

                g_ChartList[hWnd] = null;
                g_ChartList.Remove(hWnd);
            }
        }

        /// <summary>
        /// With bShow false, a visible maximized form is first set to Normal with m_bSetMaxSize
        /// recorded, then hidden. With bShow true, the form is shown and that flag, if set,
        /// maximizes it again and is cleared. Example: hide while maximized, then show twice; the
        /// first show brings the window back maximized, and the second leaves its state alone.
        /// </summary>
        public void ShowChartWnd(Int64 iWnd, Boolean bShow)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                if (bShow)
                {
                    if (g_ChartList[hWnd].m_bChildStyle)
                    {
                        // m_hSetParent records the parent already attached, so SetParent runs only
                        // on the first show of a child-style form.
                        if (g_ChartList[hWnd].m_hParentWnd != IntPtr.Zero && g_ChartList[hWnd].m_hSetParent == IntPtr.Zero)
                        {
                            SetParent(hWnd, g_ChartList[hWnd].m_hParentWnd);
                            g_ChartList[hWnd].m_hSetParent = g_ChartList[hWnd].m_hParentWnd;
                        }
                    }
                    else
                    {
                        // An ownerless top-level form gets a taskbar button only while shown; the
                        // hide branch turns it off again.
                        if (g_ChartList[hWnd].m_hParentWnd == IntPtr.Zero)
                        {
                            g_ChartList[hWnd].ShowInTaskbar = true;
                        }
                    }
                    g_ChartList[hWnd].Show();
                    g_ChartList[hWnd].BringToFront();
                    g_ChartList[hWnd].CheckIgrEmpty();

                    //reload the window if its size is maximum before
                    if (g_ChartList[hWnd].m_bSetMaxSize)
                    {
                        // The flag is consumed here, so only the first show after a maximized hide
                        // restores the maximized state.
                        g_ChartList[hWnd].m_bSetMaxSize = false;
                        g_ChartList[hWnd].WindowState = FormWindowState.Maximized;
                    }
                }
                else
                {
                    //hide the window, save the flag for next show window
                    if (g_ChartList[hWnd].Visible)
                    {
                        //if the window is the maximum, set WindowState using Normal, 
                        //or we can't hide the window
                        if (g_ChartList[hWnd].WindowState == FormWindowState.Maximized)
                        {
                            g_ChartList[hWnd].m_bSetMaxSize = true;
                            g_ChartList[hWnd].WindowState = FormWindowState.Normal;
                        }
                        g_ChartList[hWnd].Hide();
                        g_ChartList[hWnd].ShowInTaskbar = false;
                    }
                }
            }
        }

        /// <summary>
        /// Like the data, label and axis setters below, this only forwards to the form's method of
        /// the same kind once the handle is found.
        /// </summary>
        public void SetChartType(Int64 iWnd, Int32 iChartType)
        {
            IntPtr hWnd = (IntPtr)iWnd;
            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetChartType(iChartType);
            }
        }

        /// <summary>
        /// Arguments passed by ref here are this method's own locals, so any change the form makes
        /// to them never reaches the host.
        /// </summary>
        public void SetSeriesName(Int64 iWnd, Int32 wSeriesIndex, string strSeriesName)
        {
            IntPtr hWnd = (IntPtr)iWnd;
            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetSeriesName(ref wSeriesIndex, ref strSeriesName);
            }
        }

        /// <summary>
        /// Float and int entries named by strName go to AddChartData and AddChartIntData
        /// respectively; the Ex variants below address a series by index instead of by name.
        /// </summary>
        public void SetChartFloatData(Int64 iWnd, String strName, double fNumber)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].AddChartData(ref strName, ref fNumber);
            }
        }

        public void SetChartIntData(Int64 iWnd, String strName, Int32 nNumber)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].AddChartIntData(ref strName, ref nNumber);
            }
        }

        public void SetChartDataLabel(Int64 iWnd, string strLabel)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetChartDataLabel(ref strLabel);
            }
        }

        public void SetChartFloatDataEx(Int64 iWnd, Int32 iSeriesIndex, double fNumber)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetChartFloatDataEx(ref iSeriesIndex, ref fNumber);
            }
        }

        public void SetChartIntDataEx(Int64 iWnd, Int32 iSeriesIndex, Int32 nNumber)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetChartIntDataEx(ref iSeriesIndex, ref nNumber);
            }
        }

        public void RemoveAllItems(Int64 iWnd)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {

                g_ChartList[hWnd].RemoveAllItems();
            }
        }

        /// <summary>
        /// The Up flag shows or hides the separator and the button together. The Next flag only
        /// sets m_bClickNext and changes nothing visible here.
        /// </summary>
        public void EnableUpNextBtn(Int64 iWnd, bool bEnableUp, bool bEnableNext)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                ChartForm chartForm = g_ChartList[hWnd];
                if (bEnableUp)
                {
                    chartForm.m_UpLevelSeparator.Visible = true;
                    chartForm.m_UpLevelButton.Visible = true;
                }
                else
                {
                    chartForm.m_UpLevelSeparator.Visible = false;
                    chartForm.m_UpLevelButton.Visible = false;
                }

                if (bEnableNext)
                {
                    chartForm.m_bClickNext = true;
                }
                else
                {
                    chartForm.m_bClickNext = false;
                }
            }
        }

        public void SetTitle(Int64 iWnd, string strTitle)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetTitle(strTitle);
            }
        }

        /// <summary>
        /// The three-argument Color.FromArgb gives an opaque color and throws ArgumentException if
        /// any part lies outside 0 to 255; for example, 255, 0, 0 is solid red. When bTransparent
        /// is set, the RGB values are ignored.
        /// </summary>
        public void SetBackgroundColor(Int64 iWnd, bool bTransparent, Int32 Red, Int32 Green, Int32 Blue)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                if (bTransparent)
                {
                    g_ChartList[hWnd].m_Chart.BackColor = Color.Transparent;
                }
                else
                {
                    g_ChartList[hWnd].m_Chart.BackColor = Color.FromArgb(Red, Green, Blue);
                }
            }
        }

        /// <summary>
        /// Only the first legend, Legends[0], is colored; the other rules match SetBackgroundColor.
        /// </summary>
        public void SetLegendColor(Int64 iWnd, bool bTransparent, Int32 Red, Int32 Green, Int32 Blue)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                if (bTransparent)
                {
                    g_ChartList[hWnd].m_Chart.Legends[0].BackColor = Color.Transparent;
                }
                else
                {
                    g_ChartList[hWnd].m_Chart.Legends[0].BackColor = Color.FromArgb(Red, Green, Blue);
                }
            }
        }

        public void SetAxisLabelStyle(Int64 iWnd, bool bStaggler, Int32 iAngle)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetAxisLabelStyle(bStaggler, ref iAngle);
            }
        }

        public void SaveImage(Int64 iWnd, bool bShowPathDialog, string strPath)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SaveImage(bShowPathDialog, strPath);
            }
        }

        /// <summary>
        /// bOnlyPreview chooses between a print preview and an actual print job through the chart's
        /// Printing object.
        /// </summary>
        public void PrintImage(Int64 iWnd, bool bOnlyPreview)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                if (bOnlyPreview)
                {
                    g_ChartList[hWnd].m_Chart.Printing.PrintPreview();
                }
                else
                {
                    g_ChartList[hWnd].m_Chart.Printing.Print(true);
                }
            }
        }

        /// <summary>
        /// Sets the form's caption text, which is separate from the chart title that SetTitle
        /// forwards to the form.
        /// </summary>
        public void SetWindowTitle(Int64 iWnd, string strTitle)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].Text = strTitle;
            }
        }

        /// <summary>
        /// Only an iIndex of -1 reaches the form, whose method takes no index; any other index
        /// leaves the call with no effect.
        /// </summary>
        public void SetChartTip(Int64 iWnd, Int32 iIndex, string strToolTip)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd) && iIndex == -1)
            {
                g_ChartList[hWnd].SetChartToolTip(ref strToolTip);
            }
        }

        /// <summary>
        /// Same rule as SetChartTip: only -1 is accepted, and iARGB goes to the form as one
        /// integer.
        /// </summary>
        public void SetChartColor(Int64 iWnd, Int32 iIndex, Int32 iARGB)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd) && iIndex == -1)
            {
                g_ChartList[hWnd].SetChartColor(ref iARGB);
            }
        }

        public void SetAxisLabelTitle(Int64 iWnd, string strX, string strY)
        {
            IntPtr hWnd = (IntPtr)iWnd;

            //find the hWnd in the Collection
            if (iWnd != 0 && g_ChartList.ContainsKey(hWnd))
            {
                g_ChartList[hWnd].SetAxisLabelTitle(strX, strY);
            }
        }

    }
}
