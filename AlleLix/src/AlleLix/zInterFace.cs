/*
 * Declares the attribute kinds of interface objects, an integer point type, and the callback
 * signatures used for scroll item clicks and project draws.
 */
using UnityEngine;

namespace AlleLix
{
    public enum zAttrib
    {
        aImage,
        aImgPack,
        aGroup,
        aRect,
        aButton,
        aText,
        aEdit,
        aTile,
        aMemo
    }
    public struct Point
    {
        public int X;
        public int Y;
    }
    public delegate void OnScrollClick(int PrjIdx, int itemIdx, int x, int y);
    public delegate void OnPrjDrawFinish(int PrjIndex, bool BeforeDraw);
}
