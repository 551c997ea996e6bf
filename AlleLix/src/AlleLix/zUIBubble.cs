using System.Collections.Generic;

namespace AlleLix
{
	/// <summary>
	/// Pops like zBubbleCtrl, for objects registered with AddBubble first; Action leaves
	/// visibility alone and ignores objects that were not registered.
	/// </summary>
	public class zUIBubble : zBubbleCtrl
	{
		List<zObject> Registered = new List<zObject>();

		public zUIBubble(zInterFaceCtrl UICtrl, OnFinish onFinish = null) : base(UICtrl, onFinish)
		{
		}

		public void AddBubble(int Prj, int Obj)
		{
			Registered.Add(UICtrl.PrjLst[Prj].Objlst[Obj]);
		}

		public void Action(int Prj, int Obj, int Count, int Ms)
		{
			if (Registered.Contains(UICtrl.PrjLst[Prj].Objlst[Obj]))
				Action(Prj, Obj, false, Count, Ms);
		}
	}
}
