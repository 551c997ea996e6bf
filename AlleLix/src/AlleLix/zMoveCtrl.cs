using System.Collections.Generic;
using UnityEngine;

namespace AlleLix
{
	/// <summary>
	/// Slides objects in a straight line at a fixed speed (layout units per second). Call Update
	/// once per frame; each move ends on its target and reports it through OnArrived.
	/// </summary>
	public class zMoveCtrl
	{
		public delegate void OnArrived(object ReturnValue, Vector2 FinishPos);

		OnArrived onArrived;
		List<zMoveItem> MoveLst = new List<zMoveItem>();

		public zMoveCtrl(OnArrived onArrived)
		{
			this.onArrived = onArrived;
		}

		public void AddMove(zObject zObj, Vector2 from, Vector2 to, float speed, object ReturnValue)
		{
			zMoveItem item = new zMoveItem();
			item.zObj = zObj;
			item.StartPos = item.NowPos = from;
			item.EndPos = to;
			item.speed = speed;
			item.distance = Mathf.Sqrt((to.x - from.x) * (to.x - from.x) + (to.y - from.y) * (to.y - from.y));
			item.ReturnValue = ReturnValue;
			zObj.x = from.x;
			zObj.y = from.y;
			MoveLst.Add(item);
		}

		public void Update()
		{
			for (int i = MoveLst.Count - 1; i >= 0; i--)
			{
				zMoveItem item = MoveLst[i];
				item.NowDist += item.speed * Time.deltaTime;
				bool arrived = item.NowDist >= item.distance;
				if (arrived)
				{
					item.NowPos = item.EndPos;
					MoveLst.RemoveAt(i);
				}
				else
				{
					float t = item.NowDist / item.distance;
					item.NowPos = new Vector2(item.StartPos.x + (item.EndPos.x - item.StartPos.x) * t, item.StartPos.y + (item.EndPos.y - item.StartPos.y) * t);
				}
				item.zObj.x = item.NowPos.x;
				item.zObj.y = item.NowPos.y;
				if (arrived && onArrived != null)
					onArrived(item.ReturnValue, item.EndPos);
			}
		}
	}
}
