// What the tests need of a host: an eventfd that SetEvent wakes, memory for the out-values that
// SetEventHandle takes as pointers, a message pump, the X tree, and mouse input and modal dialogs
// driven as a person would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GVChartControl.Tests
{
    static class Host
    {
        [DllImport("libc")]
        static extern int eventfd(uint initval, int flags);
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
        [DllImport("libc")]
        static extern IntPtr read(int fd, out ulong value, UIntPtr count);
        [DllImport("libX11")]
        static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);

        public const string Captions = "3D,2D,Column,Line,Pie,Save,Copy,Preview,Print,Up,View,Title,Label,Legend,Region,Sales,Percentage,Ignore empty";
        public const long All = (long)GV_CHART_CONTENT.GV_CHART_CONTENT_ALL;
        static IntPtr s_Memory;
        static int s_Events;
        static readonly IntPtr s_Display = XOpenDisplay(IntPtr.Zero);

        static readonly List<ChartControl> s_Controls = new List<ChartControl>();

        static Host()
        {
            // Mono hands messages still queued for a removed window to the disposed form, which
            // throws; with no handler here Mono would end the message loop and close every form.
            Application.ThreadException += delegate { };
        }

        public static ChartControl Init(bool bRTL = false, string captions = Captions)
        {
            ChartControl control = new ChartControl();
            control.InitChart(captions, bRTL);
            s_Controls.Add(control);
            return control;
        }

        /// <summary>Removes every chart window the test made, as a host does before it exits.</summary>
        public static void RemoveAll()
        {
            Pump();
            foreach (ChartControl control in s_Controls)
            {
                foreach (IntPtr wnd in control.g_ChartList.Keys.ToList())
                {
                    control.RemoveChartWnd((long)wnd);
                }
            }
            s_Controls.Clear();
            Pump();
        }

        public static ChartForm Open(ChartControl control, out long wnd, int series = 1, GV_CHART_TYPE type = GV_CHART_TYPE.GV_CHART_TYPE_COLUMN, long mask = All, bool toolbar = true)
        {
            wnd = (long)control.SetParentWnd(0, series, false, toolbar, true, (long)type, mask);
            return control.g_ChartList[(IntPtr)wnd];
        }

        public static void Show(ChartControl control, long wnd)
        {
            control.ShowChartWnd(wnd, true);
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Watch(ChartControl control, long wnd)
        {
            s_Events = eventfd(0, 0x800);
            s_Memory = mmap(IntPtr.Zero, (UIntPtr)4096, 3, 0x22, -1, IntPtr.Zero);
            control.SetEventHandle(wnd, s_Events, (long)s_Memory, (long)s_Memory + 8, (long)s_Memory + 12);
        }

        /// <summary>The eventfd's count since the last call, then the handle, event code and click index written.</summary>
        public static long[] Event()
        {
            ulong count = 0;
            read(s_Events, out count, (UIntPtr)8);
            return new[] { (long)count, Marshal.ReadInt64(s_Memory), Marshal.ReadInt32(s_Memory, 8), Marshal.ReadInt32(s_Memory, 12) };
        }

        /// <summary>The X window that holds the outer window of a form's handle.</summary>
        public static IntPtr XParent(IntPtr handle)
        {
            IntPtr root, outer, parent, children;
            uint count;
            XQueryTree(s_Display, handle, out root, out outer, out children, out count);
            XQueryTree(s_Display, outer, out root, out parent, out children, out count);
            return parent;
        }

        /// <summary>Where the drawn chart shows point i of series 0.</summary>
        public static Point PointOf(Chart chart, int i)
        {
            chart.Refresh();
            for (int y = 0; y < chart.Height; y += 4)
            {
                for (int x = 0; x < chart.Width; x += 4)
                {
                    HitTestResult result = chart.HitTest(x, y);
                    if (result.ChartElementType == ChartElementType.DataPoint && result.PointIndex == i && result.Series == chart.Series[0])
                    {
                        return new Point(x, y);
                    }
                }
            }
            throw new InvalidOperationException("point " + i + " is not drawn");
        }

        /// <summary>Sends the chart a mouse event ("OnMouseDown", "OnMouseMove") as the window system would.</summary>
        public static void Mouse(Chart chart, string name, MouseButtons button, Point point)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(chart, new object[] { new MouseEventArgs(button, 1, point.X, point.Y, 0) });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>What the clipboard offers other X clients, asked as xclip asks while this thread pumps.</summary>
        public static string ClipboardTargets()
        {
            Application.DoEvents(); // sends the X server what this thread still holds, such as a new clipboard owner
            Process xclip = Process.Start(new ProcessStartInfo("xclip", "-selection clipboard -t TARGETS -o") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            Task<string> output = xclip.StandardOutput.ReadToEndAsync();
            while (!xclip.HasExited)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return output.Result;
        }

        /// <summary>Runs open, which shows a modal dialog, and hands that dialog's form to answer once it is up.</summary>
        public static void Modal(Action open, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    timer.Stop();
                    answer(dialog);
                }
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Dispose();
            }
        }
    }
}
