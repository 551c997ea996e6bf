using UnityEngine;

namespace AlleLix
{
	/// <summary>
	/// One entry of a layout's text table. Align holds the layout's SubDir form of the anchor:
	/// "Near" for left, "Far" for right, "Center" otherwise.
	/// </summary>
	public class zText
	{
		public int FontIdx;
		public string Text;
		public int Size;
		public string Align;

		public zText(int FontIdx, string Text, int Size, TextAnchor align)
		{
			this.FontIdx = FontIdx;
			this.Text = Text;
			this.Size = Size;
			Align = align == TextAnchor.MiddleLeft ? "Near" : align == TextAnchor.MiddleRight ? "Far" : "Center";
		}
	}
}
