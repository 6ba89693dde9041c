// The example host: it does a host's part and no more. Its form is the parent window; on its UI
// thread it creates ChartControl, drives it through _Chart, and prints each chart event it is woken
// for as one line: window handle, event code, click index.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GVChartControl;

static class Program
{
    /// <summary>
    /// eventfd exists on Linux only; with these libc calls the host gets a counter to be woken on
    /// and memory for the out-values.
    /// </summary>
    [DllImport("libc")]
    static extern int eventfd(uint initval, int flags);
    [DllImport("libc")]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
    [DllImport("libc")]
    static extern IntPtr read(int fd, out ulong value, UIntPtr count);

    [STAThread]
    static void Main()
    {
        Form host = new Form { Text = "Example host", ClientSize = new Size(924, 660) };
        _Chart chart = new ChartControl();
        chart.InitChart("3D,2D,Column,Line,Pie,Save image,Copy,Preview,Print,Up one level,View,Title,Label,Legend,Region,Sales,Percentage,Ignore empty data", false);
        // SetParentWnd takes host.Handle, so the charts are made in Load, once the form's handle
        // exists.
        host.Load += delegate
        {
            long all = (long)GV_CHART_CONTENT.GV_CHART_CONTENT_ALL;
            // As in the tests' Host.Open, the second argument is the series count: one here and
            // two for the line chart, whose series 0 and 1 get names and values below.
            long child = (long)chart.SetParentWnd((long)host.Handle, 1, true, true, true, (long)GV_CHART_TYPE.GV_CHART_TYPE_COLUMN, all);
            long owned = (long)chart.SetParentWnd((long)host.Handle, 2, false, true, false, (long)GV_CHART_TYPE.GV_CHART_TYPE_LINE, all);

            chart.SetTitle(child, "Sales by region");
            chart.SetAxisLabelTitle(child, "Region", "Sales");
            chart.SetChartFloatData(child, "North", 42.5);
            chart.SetChartIntData(child, "South", 17);
            chart.SetChartIntData(child, "East", 0);
            chart.SetChartFloatData(child, "West", 30);
            chart.EnableUpNextBtn(child, true, true);

            chart.SetWindowTitle(owned, "Two years");
            chart.SetTitle(owned, "Sales by quarter");
            chart.SetSeriesName(owned, 0, "Last year");
            chart.SetSeriesName(owned, 1, "This year");
            foreach (string quarter in new[] { "Q1", "Q2", "Q3", "Q4" })
            {
                chart.SetChartDataLabel(owned, quarter);
            }
            // Each pass appends to both series, so series 1 holds 1.25 times series 0: 10, 14, 12,
            // 18 give 12.5, 17.5, 15, 22.5.
            foreach (int value in new[] { 10, 14, 12, 18 })
            {
                chart.SetChartIntDataEx(owned, 0, value);
                chart.SetChartFloatDataEx(owned, 1, value * 1.25);
            }

            int events = eventfd(0, 0);
            // The page holds the handle as 8 bytes at offset 0 and two ints at 8 and 12, the same
            // offsets passed below and read back on the thread.
            IntPtr memory = mmap(IntPtr.Zero, (UIntPtr)4096, 3, 0x22, -1, IntPtr.Zero);
            foreach (long wnd in new[] { child, owned })
            {
                // Both windows share the counter and the memory, so only the printed handle tells
                // them apart.
                chart.SetEventHandle(wnd, events, (long)memory, (long)memory + 8, (long)memory + 12);
            }
            // read blocks while the counter is zero, so it waits on a background thread, which
            // does not keep the process alive after the form closes.
            new Thread(delegate ()
            {
                ulong count;
                while ((long)read(events, out count, (UIntPtr)8) == 8)
                {
                    Console.WriteLine("{0} {1} {2}", Marshal.ReadInt64(memory), Marshal.ReadInt32(memory, 8), Marshal.ReadInt32(memory, 12));
                }
            }) { IsBackground = true }.Start();

            chart.ShowChartWnd(child, true);
            chart.ShowChartWnd(owned, true);
            host.FormClosed += delegate
            {
                chart.RemoveChartWnd(child);
                chart.RemoveChartWnd(owned);
            };
        };
        Application.Run(host);
    }
}
