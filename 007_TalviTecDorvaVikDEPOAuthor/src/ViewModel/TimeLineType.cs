/*
 * Lists the timeline kinds as single-bit flags from 0x01 to 0x80, so values can be combined with
 * bitwise OR and tested with a mask.
 */
using System;
using TalviTec.DorvaVik.Author.ProjectDataManager;
using TalviTec.DorvaVik.Author.ProjectManager;
using System.Windows;

namespace TalviTec.DorvaVik.DEPOAuthor.ViewModel
{
    /// <summary>
    /// タイムラインの種類
    /// </summary>
    [Flags]
    public enum TimeLineType
    {
        Source = 0x01,
        Page = 0x02,
        Caption = 0x04,
        Time = 0x08,
        Point = 0x10,
        Capture = 0x20,
        Tag = 0x40,
        Mouse = 0x80
    };
}
