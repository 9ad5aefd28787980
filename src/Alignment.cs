/*
 * Flag values for placement: the low two bits pick the horizontal position, the next two the
 * vertical one, and each combined name ORs one of each.
 */
using Microsoft.Xna.Framework;
using System;

namespace OVERKILL2
{
    [Flags]
    public enum Alignment
    {
        Left = 0,
        Right = 1,
        HorizontalCenter = 2,
        /// <summary>
        /// Left and Top are both 0, so TopLeft equals 0.
        /// </summary>
        Top = 0,
        Bottom = 4,
        VerticalCenter = 8,
        TopLeft = Left | Top,
        TopRight = Right | Top,
        TopCenter = HorizontalCenter | Top,
        BottomLeft = Left | Bottom,
        BottomRight = Right | Bottom,
        BottomCenter = HorizontalCenter | Bottom,
        CenterLeft = Left | VerticalCenter,
        CenterRight = Right | VerticalCenter,
        Center = HorizontalCenter | VerticalCenter
    };
}
