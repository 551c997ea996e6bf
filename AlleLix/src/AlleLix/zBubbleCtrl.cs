using System.Collections.Generic;
using UnityEngine;

namespace AlleLix
{
	/// <summary>
	/// Pops a project object: it swells and shrinks about its centre Count times over Ms
	/// milliseconds, then gets its size and place back and the finish callback runs. Call Update
	/// once per frame. Action on an object that is still popping changes nothing.
	/// </summary>
	public class zBubbleCtrl
	{
		public delegate void OnFinish(int Prj, int Obj);

		class Bubble
		{
			public int Prj, Obj, Count;
			public float Ms, Elapsed, Width, Height, dx, dy;
			public zObject zObj;
		}

		protected zInterFaceCtrl UICtrl;
		OnFinish onFinish;
		List<Bubble> BubbleLst = new List<Bubble>();

		public zBubbleCtrl(zInterFaceCtrl UICtrl, OnFinish onFinish = null)
		{
			this.UICtrl = UICtrl;
			this.onFinish = onFinish;
		}

		/// <summary>
		/// Show makes the object visible as it starts.
		/// </summary>
		public void Action(int Prj, int Obj, bool Show, int Count, int Ms)
		{
			foreach (Bubble b in BubbleLst)
				if (b.Prj == Prj && b.Obj == Obj) return;

			zObject o = UICtrl.PrjLst[Prj].Objlst[Obj];
			if (Show) o.visible = true;

			Bubble nb = new Bubble();
			nb.Prj = Prj;
			nb.Obj = Obj;
			nb.Count = Count;
			nb.Ms = Ms;
			nb.zObj = o;
			nb.Width = o.width;
			nb.Height = o.height;
			BubbleLst.Add(nb);
		}

		public void Update()
		{
			for (int i = BubbleLst.Count - 1; i >= 0; i--)
			{
				Bubble b = BubbleLst[i];
				b.Elapsed += Time.deltaTime * 1000;
				bool done = b.Elapsed >= b.Ms;

				// Grows up to 20% Count times; the offsets keep the centre in place even while the
				// object is moved by others.
				float grow = done ? 0 : 0.2f * Mathf.Abs(Mathf.Sin(Mathf.PI * b.Count * b.Elapsed / b.Ms));
				float dx = -b.Width * grow / 2, dy = -b.Height * grow / 2;
				b.zObj.x += dx - b.dx;
				b.zObj.y += dy - b.dy;
				b.dx = dx;
				b.dy = dy;
				b.zObj.width = b.Width * (1 + grow);
				b.zObj.height = b.Height * (1 + grow);

				if (done)
				{
					BubbleLst.RemoveAt(i);
					if (onFinish != null) onFinish(b.Prj, b.Obj);
				}
			}
		}
	}
}
