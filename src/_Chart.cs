/*
 * Declares the COM dispatch interface that ChartControl implements, so late-bound hosts reach its
 * members by the fixed DispIds. Window handles and host addresses cross as Int64, and the IntPtr
 * that SetParentWnd returns is the value the host passes back as iWnd.
 */
using System;
using System.Runtime.InteropServices;

namespace GVChartControl
{
    /// <summary>
    /// InterfaceIsIDispatch exposes these members only for late binding, so members are identified
    /// by their DispIds rather than by declaration order.
    /// </summary>
    [Guid("949E900E-0481-4156-BAFB-559EB232392A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _Chart
    {
        /// <summary>
        /// Returns zero when child style is requested without a parent window.
        /// </summary>
        [DispId(1)]
        IntPtr SetParentWnd(Int64            iParentWnd,
                                             Int32            iSeriesCount,
                                             bool             bChildStyle,
                                             bool             bShowToolbar,
                                             bool             bSet3D,
                                             Int64            iChartType,
                                             Int64            dwContentMask);

        [DispId(2)]
        void RemoveChartWnd(Int64 iWnd);
        [DispId(3)]
        void SetChartType(Int64 iWnd, Int32 iChartType);
        [DispId(4)]
        void SetChartFloatData(Int64 iWnd, String strName, double fNumber);
        [DispId(5)]
        void SetChartIntData(Int64 iWnd, String strName, Int32 nNumber);
        [DispId(6)]
        void SetChartDataLabel(Int64 iWnd, string strLabel);
        [DispId(7)]
        void SetChartFloatDataEx(Int64 iWnd, Int32 iSeriesIndex, double fNumber);
        [DispId(8)]
        void SetChartIntDataEx(Int64 iWnd, Int32 iSeriesIndex, Int32 nNumber);
        [DispId(9)]
        void RemoveAllItems(Int64 iWnd);

        /// <summary>
        /// DispIds are part of the contract with existing hosts; renumbering one breaks callers
        /// bound to the old number.
        /// </summary>
        [DispId(11)]
        void ShowChartWnd(Int64 iWnd, bool bShow);
        /// <summary>
        /// Has to precede SetParentWnd, which reads the name and layout direction this stores.
        /// </summary>
        [DispId(12)]
        void InitChart(string strControlName, bool bRTL);
        /// <summary>
        /// Pointers travel as 64-bit integers, so a 64-bit host's addresses pass whole.
        /// </summary>
        [DispId(13)]
        void SetEventHandle(Int64 iWnd,
                            Int64 pCallbackEvent,
                            Int64 pEventWnd,
                            Int64 pEventIndex,
                            Int64 pClickIndex);

        [DispId(14)]
        void SetSeriesName(Int64 iWnd, Int32 wSeriesIndex, string strSeriesName);
        [DispId(15)]
        void SetAxisLabelStyle(Int64 iWnd, bool bStaggler, Int32 iAngle);
        [DispId(16)]
        void SetTitle(Int64 iWnd, string strTitle);
        [DispId(17)]
        void SetBackgroundColor(Int64 iWnd, bool bTransparent, Int32 Red, Int32 Green, Int32 Blue);
        [DispId(18)]
        void SetLegendColor(Int64 iWnd, bool bTransparent, Int32 Red, Int32 Green, Int32 Blue);
        [DispId(19)]
        void EnableUpNextBtn(Int64 iWnd, bool bEnableUp, bool bEnableNext);

        [DispId(20)]
        void SaveImage(Int64 iWnd, bool bShowPathDialog, string strPath);
        [DispId(21)]
        void PrintImage(Int64 iWnd, bool bOnlyPreview);

        [DispId(22)]
        void SetWindowTitle(Int64 iWnd, string strTitle);

        /// <summary>
        /// iIndex has to be -1 here and in SetChartColor for the call to have any effect.
        /// </summary>
        [DispId(23)]
        void SetChartTip(Int64 iWnd, Int32 iIndex, string strToolTip);

        [DispId(24)]
        void SetChartColor(Int64 iWnd, Int32 iIndex, Int32 iARGB);
        [DispId(25)]
        void SetAxisLabelTitle(Int64 iWnd, String strX, String strY);
    }

}
