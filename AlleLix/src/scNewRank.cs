/*
 * Runs the ranking screen: it builds a 640x960 interface from the "NewRank" layout, fills the
 * all-player and friend ranking lists from a web server, and handles taps for gifts, friends,
 * nickname and icon changes. Every request goes through zWebData as a coroutine and comes back to
 * OnLoadWeb, tagged with an eWebText value that says how to parse the '|'-separated reply. Start
 * must run first, because it creates UICtrl, zWebdata and ztc and pre-builds the 100 rows that
 * RankingSet later fills. Update polls taps and routes them by project. onScrollButtonClick
 * handles taps inside a list, but only for the project that Update last reported.
 */
using UnityEngine;
using AlleLix;
using zNewRank = AlleLix.zNewRank;
using P31RestKit;
using System;
using System.Collections.Generic;

public class scNewRank : MonoBehaviour 
{
	/// <summary>
	/// Each value is sent as the request's ReturnIndex, and OnLoadWeb casts it back to pick the
	/// parser. Reordering the values changes which handler a reply reaches.
	/// </summary>
	enum   eWebText { _Ranking, _Friend, _SetNickName, _SetICON, _AddFriend, _SendGift, _DeleteFriend, _notice }
	public GUISkin    MainSkin; // skin 컴포넌트를 할당할 변수 선언
	private zInterFaceCtrl    UICtrl = null;

	public string      URL = "http://rank.example:8844";
	/// <summary>
	/// The next weekly ranking reset time. Start loads or computes it and Update counts down to it.
	/// </summary>
	private DateTime   LeaveTime;
	private zBubbleCtrl    zBub = null;
	private scPlayTimeCheck   zPlayTime = null;
	private zWebData     zWebdata = null;
	/// <summary>
	/// Icon picked in the IconChange panel but not yet confirmed. OnLoadWeb saves it as MyICON only
	/// after the server accepts the change.
	/// </summary>
	private int       selectIcon = 0;
	/// <summary>
	/// Project of the most recent tap seen by Update. onScrollButtonClick ignores list clicks from
	/// any other project, so a tap that starts on one panel cannot trigger a list behind it.
	/// </summary>
	private int LastProj = -1;

	/// <summary>
	/// Nicknames already sent a gift in the current daily period. It is kept in step with the
	/// Base64 "SendFriendList" pref, and a row whose name is here shows gift Page 10.
	/// </summary>
	public  List<string> SendFriends = new List<string>();
	/// <summary>
	/// Gift allowance counter. TimeCnt is the number of gifts that can still be sent, and it drops
	/// by one for each gift the server accepts.
	/// </summary>
	public  zTimeCtrl ztc = null;
	
	/// <summary>
	/// Called by UICtrl when a scroll row is tapped. index is the row's position in the scroll, and
	/// Scrolls[PrjIdx].Objlst[index].index gives the GroupLst slot that holds that row's objects.
	/// Taps are ignored while a loading or message overlay is up.
	/// </summary>
	void  onScrollButtonClick(int PrjIdx, int index, int x, int y)
	{
		if (UICtrl.PrjLst[(int)zNewRank.Proj.LoadingInfo].visible || UICtrl.PrjLst[(int)zNewRank.Proj.Loading].visible || UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible) return;
		if (LastProj != PrjIdx) return;

		int                 Obj;
		Debug.Log(index + " / " + (zNewRank.Proj)PrjIdx);
		switch ((zNewRank.Proj)PrjIdx)
		{
		case zNewRank.Proj.RankAll :
			// Tapping any row in the all-player list copies that row's nickname into the
			// add-friend edit box, so the rtAddFriend button can then send it.
			UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.edNickName].FileName = UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName;
			break;
		}
		switch ((zNewRank.Proj)PrjIdx)
		{
		case zNewRank.Proj.RankFriend :
		case zNewRank.Proj.RankAll :
			// Hit-tests the tap against the template row layout (Group.RankAllItem), which all
			// cloned rows share, so only a hit on the gifts object continues.
			if (UICtrl.GetObjectFromPosition(UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Objlst, x, y, out Obj) && Obj == (int)zNewRank.GP_RankAllItem.gifts)
			{
				// The gifts object's Page encodes the row state. 10 means already sent, so it does
				// nothing, and a hidden gifts object (own row, or a row with no gift) is also
				// ignored.
				if (UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page == 10 || !UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible) return;
				// Page 9 is the state set by the friendelete toggle in Update. In that state the
				// button sends WWW_AddFriend with isAdd 2 instead of a gift.
				if (UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page == 9)
				{
					WWW_AddFriend(UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName, 2);
				} 
				else
				{
					// 선물 보내기
					if (ztc.TimeCnt == 0)
					{
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_noMoregift"];
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
						return;
					}
					int cnt = 1;
					int itemType = 4;
					// Maps the row's gift Page to the item type and count to send. For example,
					// Page 6 sends type 2 with count 5, and any unlisted Page keeps the default
					// type 4, count 1.
					switch (UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page)
					{
					case 6 : itemType = 2; cnt = 5; break;
					case 5 : itemType = 3; cnt = 1; break;
					case 8 : itemType = 4; cnt = 1; break;
					}
					WWW_SendGift(UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName, itemType,cnt);
					// The row is marked as sent at once, before the server answers. WWW_SendGift
					// has already recorded the name in SendFriends.
					UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[PrjIdx].Objlst[index].index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 10;
				}
			}
			break;
		}
	}

	void     onPrjDrawFinish(int PrjIdx)
	{
		switch ((zNewRank.Proj)PrjIdx)
		{
		case zNewRank.Proj.BackGround : break;
		case zNewRank.Proj.RankFriend : break;
		case zNewRank.Proj.RankAll    : break;
		case zNewRank.Proj.RankUI     : break;
		}
	}

	/// <summary>
	/// Single callback for every zWebData request. It drops failed loads, splits the text on '|',
	/// and uses Fields[0] == "0" as the server's failure flag for every kind except _notice. For
	/// _notice, the whole text is shown as-is.
	/// </summary>
	void    OnLoadWeb(bool Sucess, int ReturnIndex, object ReturnValue)
	{
		string     ReturnText = (string) ReturnValue;
		eWebText   WebKinds = (eWebText) ReturnIndex;
		Debug.Log(WebKinds + " / " + Sucess + "--" + ReturnText);
		if (Sucess == false) return;
		string[]    Fields = ReturnText.Split(new char[]{'|'});
		if (Fields.Length < 1) return;
		switch (WebKinds)
		{
		case eWebText._notice :
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txText].FileName = ReturnText;
			break;
		case eWebText._AddFriend :
			// On failure, Fields[1] carries an error code. 5 shows the already-friend message and
			// every other code shows the not-found message.
			if (Fields[0] == "0") 
			{
				switch (int.Parse(Fields[1]))
				{
				case 5 : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_AlreadyFriend"]; break;
				default : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_nothere"]; break;
				}
				UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
				return;
			}
			// Success clears the add-friend box and reloads the friend list, so the new friend
			// appears.
			UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.edNickName].FileName = string.Empty;
			WWW_FriendRanking();
			break;
		case eWebText._Ranking :
			if (Fields[0] == "0") return;
			// Fields[1] identifies the current ranking period. When it differs from the stored
			// RankIndex, a new period has begun, so the local best and last records are zeroed
			// before the new index is saved.
			if (PlayerPrefs.GetInt("RankIndex", 0) != int.Parse(Fields[1]))
			{
				PlayerPrefs.SetInt("BestRecord", 0);
				PlayerPrefs.SetInt("LastRecord", 0);
				PlayerPrefs.SetInt("RankIndex", int.Parse(Fields[1]));
			}
			PlayerPrefs.SetString("Rank", Fields[2]);
			// Fields[3] is the player's own entry, "nickname,bestRank,bestRecord". The nickname is
			// stored Base64-encoded, matching how the rest of this class reads "NickName".
			string[]   MyInfo = Fields[3].Split(new char[]{','});
			Debug.Log("info/" + Fields[3]);
			PlayerPrefs.SetInt("BestRank", int.Parse(MyInfo[1]));
			PlayerPrefs.SetString("NickName", zUtil.Base64Encode(MyInfo[0]));
			PlayerPrefs.SetInt("BestRecord", int.Parse(MyInfo[2]));
			UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.txNickName].FileName = zUtil.Base64Decode(PlayerPrefs.GetString("NickName", " "));
			Debug.Log("NickName/" + MyInfo[0]);
			// These two labels are written again by RankingSet at the end of this case, using the
			// clamped rank value.
			UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.txRank].FileName = MyInfo[1] + " st";
			UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.txLastPoint].FileName = PlayerPrefs.GetInt("BestRecord", 0).ToString("#,0") + " m";
			RankingSet(Fields[2]);
			break;
		case eWebText._Friend :
			if (Fields[0] == "0") return;
			FriendRankingSet(Fields[1]);
			break;
		case eWebText._SetNickName :
			if (Fields[0] == "0") 
			{
				// Error codes from the nickname change: 2 email, 5 name in use, 7 special
				// characters, 9 forbidden word; anything else gets a generic message.
				switch (int.Parse(Fields[1]))
				{
				case 2 : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_emailworng"]; break;
				case 5 : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_used"]; break;
				case 7 : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_spword"]; break;
				case 9 : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_forbidden"]; break;
				default : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName =zLanguage.txText["msg_cantuse"]; break;
				}
				UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
				return;
			}
			// The 500-gold price is deducted only locally and only after the server accepts.
			// Update checked the balance before sending.
			PlayerPrefs.SetInt("GoldCnt", PlayerPrefs.GetInt("GoldCnt",0) - 500);
			PlayerPrefs.SetString("NickName", zUtil.Base64Encode(UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edNickName].FileName));
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txGold].FileName = PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
			UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.txNickName].FileName = UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edNickName].FileName;
			UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].visible = false;
			// Both rankings are reloaded so every list shows the new nickname.
			RankingRead();
			WWW_FriendRanking();
			break;
		case eWebText._SetICON : 
			if (Fields[0] == "0") return;
			// Same 500-gold charge as a nickname change. selectIcon still holds the icon chosen
			// when the request was sent.
			PlayerPrefs.SetInt("GoldCnt", PlayerPrefs.GetInt("GoldCnt",0) - 500);
			PlayerPrefs.SetInt("MyICON", selectIcon);
			UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.icons].Page = selectIcon;
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txGold].FileName = PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
			RankingRead();
			WWW_FriendRanking();
			break;
		case eWebText._SendGift:
			if (Fields[0] == "0") return;
			// A gift accepted by the server uses up one unit of the ztc allowance.
			ztc.AddCnt(-1);
			break;
		}
	}


	/// <summary>
	/// Requests the global ranking and the player's own entry. BestRecord is sent from PlayerPrefs
	/// and isRecord is passed through, defaulting to 0. The reply is handled by the _Ranking case
	/// of OnLoadWeb.
	/// </summary>
	public void RankingRead(int isRecord=0)
	{
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		f.AddField("BestRecord", PlayerPrefs.GetInt("BestRecord"));
		f.AddField("isRecord", isRecord);
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._Ranking, URL + "/Client/FoxRank.aspx", f));
	}

	/// <summary>
	/// Sends a gift of Cnt items of ItemType to NickName. The name is added to SendFriends and to
	/// the persisted list right away, not after the reply, so a row stays marked as sent even if
	/// the server refuses.
	/// </summary>
	public void WWW_SendGift(string NickName, int ItemType=4, int Cnt=1)
	{
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("event", 0);
		f.AddField("type", ItemType);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		f.AddField("NickName", NickName );
		f.AddField("cnt", Cnt );
		SendFriends.Add(NickName);
		// The persisted list is a Base64-encoded, comma-terminated string of names. For example, a
		// decoded "A," becomes "A,B," after sending to B, and it is re-encoded before saving.
		PlayerPrefs.SetString("SendFriendList", zUtil.Base64Encode(zUtil.Base64Decode(PlayerPrefs.GetString("SendFriendList")) + NickName + ","));
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._SendGift, URL + "/Client/GiftSend.aspx", f));
	}
	
	public void WWW_SetICON(int index)
	{
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		f.AddField("ChangeIcon", index );
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._SetICON, URL + "/Client/ChangeIcon.aspx", f));
	}
	
	/// <summary>
	/// isAdd is 1 from the add-friend button and 2 from a row in friendelete mode. The reply goes
	/// to the _AddFriend case.
	/// </summary>
	public void WWW_AddFriend(string NickName, int isAdd)
	{
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		f.AddField("isAdd", isAdd);
		f.AddField("NickName", NickName );
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._AddFriend, URL + "/Client/Friend.aspx", f));
	}
	
	public void WWW_SetNickName(string Email, string NickName)
	{
		Debug.Log(Email + "   /   " + NickName);
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("NickName", NickName );
		f.AddField("Email", Email);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._SetNickName, URL + "/Client/ChangeID.aspx", f));
	}
	
	/// <summary>
	/// Requests the friend ranking. The reply reaches FriendRankingSet through the _Friend case.
	/// </summary>
	public void WWW_FriendRanking()
	{
		WWWForm  f = new WWWForm();
		f.AddField("GameIndex", 1);
		f.AddField("ClientID", SystemInfo.deviceUniqueIdentifier );
		StartCoroutine (zWebdata.iLoadWebText ((int)eWebText._Friend, URL + "/Client/FriendRank.aspx", f));
	}

	/// <summary>
	/// Rebuilds the friend scroll from scratch on every reply. The entries are '$'-separated and
	/// each is "icon,nickname,points". Each entry becomes a clone of the row template, appended to
	/// GroupLst, staged in the VScroll project's object list, and handed to the scroll in one
	/// batch.
	/// </summary>
	private void FriendRankingSet(string FriendRank)
	{
		string[]      UserList = FriendRank.Split(new char[]{'$'});
		UICtrl.ScrollCtr.RemoveScroll((int)zNewRank.Proj.RankFriend);
		UICtrl.ScrollCtr.AddScroll((int)zNewRank.Proj.RankFriend, 
		                           UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.rtFriend].rect, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Height, false);
		for(int i=0; i<UserList.Length; i++)
		{
			string[]  User = UserList[i].Split(new char[]{','});
			// Parsing stops at the first entry with fewer than three fields. A trailing '$'
			// produces an empty last entry, which ends the loop.
			if (User.Length < 3) break;
			zGroup    G = UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Clone();
			G.Objlst[(int)zNewRank.GP_RankAllItem.txRank].FileName = (i + 1).ToString();
			G.Objlst[(int)zNewRank.GP_RankAllItem.icons].Page = int.Parse(User[0]);
			G.Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName = User[1];
			G.Objlst[(int)zNewRank.GP_RankAllItem.txPoint].FileName = User[2] + " m";
			if (SendFriends.IndexOf(User[1]) != -1)
			{
				G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 10;
			}
			// The player's own row hides its gift button, found by comparing against the decoded
			// stored nickname.
			if (G.Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName == zUtil.Base64Decode(PlayerPrefs.GetString("NickName", " ")))
				G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible = false;
			UICtrl.GroupLst.Add(G);
			// The new group is referenced by its GroupLst index, Count - 1, so it must be added to
			// GroupLst first.
			UICtrl.AddGroupObj(UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst , UICtrl.GroupLst.Count - 1, "nn","nn", 0, 0, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Height,true);
		}
		UICtrl.ScrollCtr.AddScrollItems((int)zNewRank.Proj.RankFriend, ref UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst);
		// VScroll's list is only a staging buffer. It is cleared so the next build, here or in
		// Start, starts empty.
		UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst.Clear();
	}

	/// <summary>
	/// Fills the 100 rows that Start pre-built for the all-player scroll, in order. It never
	/// creates rows, so only the first 100 entries are shown. It returns at the first malformed
	/// entry, which also skips the own-rank update below.
	/// </summary>
	private void RankingSet(string UserRank)
	{
		string[]      UserList = UserRank.Split(new char[]{'$'});
		for(int i=0; i<100 && i<UserList.Length; i++)
		{
			zGroup    G =  UICtrl.GroupLst[UICtrl.ScrollCtr.Scrolls[(int)zNewRank.Proj.RankAll].Objlst[i].index];
			string[]  User = UserList[i].Split(new char[]{','});
			if (User.Length <3) return;
			G.Objlst[(int)zNewRank.GP_RankAllItem.txRank].FileName = (i + 1).ToString();
			G.Objlst[(int)zNewRank.GP_RankAllItem.icons].Page = int.Parse(User[0]);
			G.Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName = User[1];
			G.Objlst[(int)zNewRank.GP_RankAllItem.txPoint].FileName = User[2] + " m";
			// The gift button is made visible again on every refill because reused rows may have
			// been hidden by an earlier call.
			G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible = true;
			if (SendFriends.IndexOf(User[1]) != -1)
			{
				G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 10;
			}
			else
			{
				// Rows not yet gifted show Page 6 for indexes 0 to 14 and for every fifth row
				// after that (i % 5 == 4, e.g. rows 20, 25, 30 in 1-based rank). All other rows
				// hide the gift button.
				if (i < 5)
				{
					G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 6;
				} 
				else if (i < 10)
				{
					G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 6;
				} 
				else if (i < 15)
				{
					G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 6;
				} 	
				else if ((i % 5) == 4)
				{
					G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 6;
				} 
				else
				{
					G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible = false;
				}
			}
			if (G.Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName == zUtil.Base64Decode(PlayerPrefs.GetString("NickName", " ")))
				G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible = false;
		}
		int MyRank = PlayerPrefs.GetInt("BestRank");
		// Rank 0, ranks above 9999, or a best record under 20 are all shown as 9999. For example,
		// BestRank 0 displays "9,999st".
		if (MyRank > 9999 || MyRank == 0  || PlayerPrefs.GetInt("BestRecord") < 20) MyRank = 9999;
		UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.txRank].FileName = MyRank.ToString("#,0") + "st";
		UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.txLastPoint].FileName = PlayerPrefs.GetInt("BestRecord").ToString("#,0") + "m";
		PlayerPrefs.SetInt("BestRecordWrite", 0);
	}
	
	public void    SetLanguage()
	{
		// InitLanguage returns the skin for the current language, and OnGUI applies it each frame.
		MainSkin = zLanguage.InitLanguage(UICtrl);
		
		// 특수한 텍스트들을 정리한다.
		switch (zLanguage.eLang)
		{
		case zLanguage.Language._Korean :
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.challenge_title].Page = 0;
			break;
		case zLanguage.Language._Japanese :
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.challenge_title].Page = 2;
			break;
		case zLanguage.Language._Chinese :
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.challenge_title].Page = 3;
			break;
		default :
			UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.challenge_title].Page = 1;
			break;
		}
	}
	
	
	void  Start ()
	{
		if (PlayerPrefs.GetInt("SoundONOFF", 1) == 1)
		 	GameObject.Find ("Main Camera").GetComponent<AudioListener> ().audio.mute= false;
		else
			GameObject.Find ("Main Camera").GetComponent<AudioListener> ().audio.mute= true;
		zPlayTime = new scPlayTimeCheck();
		// The gift allowance counter. Update advances it every frame and shows its TimeStr and
		// TimeCnt.
		ztc = new zTimeCtrl("SendYouGift", 59, 5, 5);

		// 다음 날짜 계산 
		if (PlayerPrefs.HasKey("FinishDate2") == false || zUtil.ParseTime(PlayerPrefs.GetString("FinishDate2" , System.DateTime.Now.ToString())) < DateTime.Now)
		{
			LeaveTime = new DateTime(2013,2,2,18,0,0);
            while (LeaveTime < DateTime.Now)
            {
				LeaveTime = LeaveTime.AddDays(7.0f);
			}
			Debug.Log("날짜 초기화 " + LeaveTime);
			PlayerPrefs.SetString("FinishDate2",LeaveTime.ToString("o"));
		} 
		else
		{
			LeaveTime = zUtil.ParseTime(PlayerPrefs.GetString("FinishDate2"));
		}


		// The sent-gift list resets daily. When the stored time has passed, the list is cleared
		// and the next reset is set to 18:00 tomorrow. Because of the AddDays, this holds even
		// when the app is opened before 18:00 today (10:00 today gives tomorrow 18:00).
		if (PlayerPrefs.HasKey("SendPDate") == false || zUtil.ParseTime(PlayerPrefs.GetString("SendPDate" , System.DateTime.Now.ToString())) < DateTime.Now)
		{
			DateTime      TD = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,18,0,0);
			TD = TD.AddDays(1.0f);
			PlayerPrefs.SetString("SendPDate",TD.ToString("o"));
			Debug.Log("선물보낸 친구리스트 초기화");
			PlayerPrefs.SetString("SendFriendList", string.Empty);
		} 
		// Restores SendFriends from the saved list. The trailing comma means Split also yields an
		// empty last element, which is added too.
		string[]    SentNames = zUtil.Base64Decode(PlayerPrefs.GetString("SendFriendList")).Split(new char[]{','});
		foreach(string s in SentNames)
		{
			SendFriends.Add(s);
		}

		// UICtrl must exist before SetLanguage or any PrjLst access below. onScrollButtonClick is
		// registered here as the list-tap callback.
		UICtrl = new zInterFaceCtrl(new Vector2(640, 960), null, onScrollButtonClick);
		UICtrl.LoadXML("NewRank");
		SetLanguage();
		UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.txNickName].FileName = zUtil.Base64Decode(PlayerPrefs.GetString("NickName", " "));

		// webdata 읽어오기
		zWebdata = new zWebData(OnLoadWeb,null, null);
		
		UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].Objlst[(int)zNewRank.OJ_RankFriend.icons].Page = PlayerPrefs.GetInt("MyICON", 5);
		
		// The nine icon choices show pages 0 to 8, so selectIcon equals both the page and the
		// offset from icons01.
		for(int i=0; i<9; i++)
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.icons01+i].Page = i;
		}
		
		// Tiles the background pattern on a 10 x 15 grid of 64-pixel cells, which covers 640 x 960
		// exactly.
		for(int i=0; i<15; i++)
		{
			for(int j=0; j<10; j++)
			{
				zObject   TileObj = UICtrl.PrjLst[(int)zNewRank.Proj.BackGround].Objlst[(int)zNewRank.OJ_BackGround.bgpattern].Clone();
				TileObj.x = j * 64;
				TileObj.y = i * 64;
				UICtrl.PrjLst[(int)zNewRank.Proj.BackGround].Objlst.Add(TileObj);
			}
		}

		// 내 랭크
		UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.txLastPoint].FileName = "---";
		UICtrl.ScrollCtr.AddScroll((int)zNewRank.Proj.RankAll, 
		                           UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.rtRankAll].rect, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Height, false);
		// Pre-builds 100 ranking rows with gifts hidden. RankingSet later fills them in place
		// through the scroll's index mapping instead of recreating them.
		for(int i=0; i<100; i++)
		{
			zGroup    G = UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Clone();
			UICtrl.GroupLst.Add(G);
			G.Objlst[(int)zNewRank.GP_RankAllItem.txRank].FileName = (i+1).ToString();
			G.Objlst[(int)zNewRank.GP_RankAllItem.gifts].visible = false;
			UICtrl.AddGroupObj(UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst , UICtrl.GroupLst.Count - 1, "nn","nn", 0, 0, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Height,true);
		}
		UICtrl.ScrollCtr.AddScrollItems((int)zNewRank.Proj.RankAll, ref UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst);
		UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst.Clear();

		// 친구 추가 리스트
		UICtrl.ScrollCtr.AddScroll((int)zNewRank.Proj.InviteFriend, 
		                           UICtrl.PrjLst[(int)zNewRank.Proj.InviteFriend].Objlst[(int)zNewRank.OJ_InviteFriend.FriendScroll].rect, UICtrl.GroupLst[(int)zNewRank.Group.InviteItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.InviteItem].Height, false);
		// Ten placeholder rows for the invite list, built with the same staging-and-clear steps as
		// the ranking list.
		for(int i=0; i<10; i++)
		{
			zGroup    G = UICtrl.GroupLst[(int)zNewRank.Group.InviteItem].Clone();
			UICtrl.GroupLst.Add(G);
			G.Objlst[(int)zNewRank.GP_InviteItem.txNickName].FileName = "NickName";
			UICtrl.AddGroupObj(UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst , UICtrl.GroupLst.Count - 1, "nn","nn", 0, 0, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Width, UICtrl.GroupLst[(int)zNewRank.Group.RankAllItem].Height,true);
		}
		UICtrl.ScrollCtr.AddScrollItems((int)zNewRank.Proj.InviteFriend, ref UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst);
		UICtrl.PrjLst[(int)zNewRank.Proj.VScroll].Objlst.Clear();


		UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edEmail].FileName = PlayerPrefs.GetString("UserEmail" , " ");
		UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txGold].FileName = PlayerPrefs.GetInt("GoldCnt",0).ToString("#,0");
		UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txGrape].FileName = PlayerPrefs.GetInt("GrapeCnt",0).ToString("#,0");

		// 데이터 불러오기
		RankingRead();
		// Both rankings are requested at startup. They run as separate coroutines, so either reply
		// may arrive first.
		WWW_FriendRanking();

		// 공지 불러오기
		switch (zLanguage.eLang)
		{
		case zLanguage.Language._Korean :
			StartCoroutine(zWebdata.iLoadWebText((int)eWebText._notice, "http://rank.example:7494/notice.txt"));
			break;
		case zLanguage.Language._Japanese :
			StartCoroutine(zWebdata.iLoadWebText((int)eWebText._notice, "http://rank.example:7494/notice_jp.txt"));
			break;
		default :
			StartCoroutine(zWebdata.iLoadWebText((int)eWebText._notice, "http://rank.example:7494/notice_en.txt"));
			break;
		}
	}
	
	/// <summary>
	/// Runs each frame: it refreshes the reset countdown, the gift timer and the play-time counter,
	/// then dispatches at most one tap by project and object, and finally updates UICtrl.
	/// </summary>
	void Update () 
	{
		// 남은 시간 갱신
		TimeSpan TS = LeaveTime - DateTime.Now;
		// Shows days while at least one day remains, otherwise H:M:S without zero padding. For
		// example, 5h 4m 3s left shows "5:4:3". Once the reset time passes, the reset message
		// shows until the next Start recomputes LeaveTime.
		if (LeaveTime < DateTime.Now)
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.TabView].Objlst[(int)zNewRank.OJ_TabView.txText].FileName = zLanguage.txText["msg_rankInit"];
		}
		else if (TS.Days > 0)
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.TabView].Objlst[(int)zNewRank.OJ_TabView.txText].FileName = zLanguage.txText["msg_InitDay"] + " " + TS.Days + " day";
		} 
		else 
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.TabView].Objlst[(int)zNewRank.OJ_TabView.txText].FileName = zLanguage.txText["msg_InitDay"] + " " + TS.Hours + ":" + TS.Minutes + ":" + TS.Seconds;
		}

		ztc.Update();
		UICtrl.PrjLst[(int)zNewRank.Proj.TabView].Objlst[(int)zNewRank.OJ_TabView.txGiftTime].FileName = "(" + ztc.TimeStr + ")";
		UICtrl.PrjLst[(int)zNewRank.Proj.TabView].Objlst[(int)zNewRank.OJ_TabView.txGiftCnt].FileName = zLanguage.txText["msg_CanGift"] + " " + ztc.TimeCnt.ToString() + ".";

		zPlayTime.Update();
		UICtrl.SetNumberCenter((int)zNewRank.Proj.RankUI,(int)zNewRank.OJ_RankUI.NUM01, zPlayTime.TimeCnt, 3, 17);
		UICtrl.PrjLst[(int)zNewRank.Proj.RankUI].Objlst[(int)zNewRank.OJ_RankUI.txTailCnt].FileName = zPlayTime.TimeStr;

		UICtrl.PrjLst[(int)zNewRank.Proj.Loading].Objlst[(int)zNewRank.OJ_Loading.loading].Animate(zFPS.FrameCnt);

		int      PrjIdx, Obj;	
		if (UICtrl.GetObjectFromPosition(out PrjIdx, out Obj))
		{
			// Stored before dispatch so that onScrollButtonClick, when it fires for the same tap,
			// can check the tap began on its project.
			LastProj = PrjIdx;
			Debug.Log((zNewRank.Proj)PrjIdx + " / " + Obj);
			switch((zNewRank.Proj)PrjIdx)
			{
			case zNewRank.Proj.MsgBox :
				switch ((zNewRank.OJ_MsgBox)Obj)
				{
				case zNewRank.OJ_MsgBox.SmallBt : UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = false; break;	
				}
				break;
			case zNewRank.Proj.BackGround :
				switch ((zNewRank.OJ_BackGround)Obj)
				{
				}
				break;
			case zNewRank.Proj.RankFriend :
				switch ((zNewRank.OJ_RankFriend)Obj)
				{
				case zNewRank.OJ_RankFriend.friendelete : 
					// 친구 삭제
					foreach(zObject zo in UICtrl.ScrollCtr.Scrolls[(int)zNewRank.Proj.RankFriend].Objlst)
					{
						if (UICtrl.GroupLst[zo.index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page == 9)
						{
							if (SendFriends.IndexOf(UICtrl.GroupLst[zo.index].Objlst[(int)zNewRank.GP_RankAllItem.txNickName].FileName) != -1)
							{
								UICtrl.GroupLst[zo.index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 10;
							} 
							else
							{
								UICtrl.GroupLst[zo.index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 1;
							}
						} 
						else
						{
							UICtrl.GroupLst[zo.index].Objlst[(int)zNewRank.GP_RankAllItem.gifts].Page = 9;
						}
					}
					break;
				case zNewRank.OJ_RankFriend.rtNickChange :
					// 닉네임 변경리스트 가기
					UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].visible = true;
					break;
				case zNewRank.OJ_RankFriend.icons :
					// ICON chnage
					selectIcon = PlayerPrefs.GetInt("MyICON", 5);
					UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.selected].x = UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.icons01 + selectIcon].x;
					UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.selected].y = UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.icons01 + selectIcon].y;
					UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].visible = true;
					break;
				}
				break;
			case zNewRank.Proj.NickChange :
				switch ((zNewRank.OJ_NickChange)Obj)
				{
				case zNewRank.OJ_NickChange.ok_cancel :
					// Checks are ordered gold, email length (at least 11), then nickname length (3
					// to 8). The first failure shows its panel and returns, which also skips
					// UICtrl.Update for this frame.
					if (PlayerPrefs.GetInt("GoldCnt" , 0)  -  500 < 0)
					{
						UICtrl.PrjLst[(int)zNewRank.Proj.GoStore].visible = true;
						return;
					}
					if (UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edEmail].FileName.Length < 11)
					{
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_emailworng"];
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
						return;
					}
					if (UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edNickName].FileName.Length < 3 || UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edNickName].FileName.Length > 8)
					{
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_Nickname"];
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
						return;
					}
					WWW_SetNickName(UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edEmail].FileName, UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].Objlst[(int)zNewRank.OJ_NickChange.edNickName].FileName);
					break;
				case zNewRank.OJ_NickChange.cancel : 
					UICtrl.PrjLst[(int)zNewRank.Proj.NickChange].visible = false; 
					break;
				}
				break;
			case zNewRank.Proj.IconChange :
				// Icon 적용 / 취소
				if ((int)zNewRank.OJ_IconChange.icons01 <= Obj && Obj <= (int)zNewRank.OJ_IconChange.icons09)
				{
					UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.selected].x = UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[Obj].x;
					UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[(int)zNewRank.OJ_IconChange.selected].y = UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].Objlst[Obj].y;
					selectIcon = Obj - (int)zNewRank.OJ_IconChange.icons01;
				} 
				else
				{
					switch ((zNewRank.OJ_IconChange)Obj)
					{
					case zNewRank.OJ_IconChange.ok :
						// Confirming the icon already in use closes the picker without a request
						// or a charge.
						if (PlayerPrefs.GetInt("MyICON", 5) == selectIcon)
						{
							UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].visible = false;
							return;
						}
						if (500 > PlayerPrefs.GetInt("GoldCnt",0))
						{
							UICtrl.PrjLst[(int)zNewRank.Proj.GoStore].visible = true;
							return;
						}
						WWW_SetICON(selectIcon);
						UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].visible = false;
						break;
					case zNewRank.OJ_IconChange.cancel : 
						UICtrl.PrjLst[(int)zNewRank.Proj.IconChange].visible = false; 
						break;
					}
				}
				break;
			case zNewRank.Proj.InviteFriend :
				switch ((zNewRank.OJ_InviteFriend)Obj)
				{
				case zNewRank.OJ_InviteFriend.back : UICtrl.PrjLst[(int)zNewRank.Proj.InviteFriend].visible = false; break;
				}
				break;
			case zNewRank.Proj.RankAll :
				switch ((zNewRank.OJ_RankAll)Obj)
				{
				case zNewRank.OJ_RankAll.rtAddFriend :
					// Rejects nicknames shorter than 3 characters before sending an add request
					// with isAdd 1.
					if (UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.edNickName].FileName.Length < 3)
					{
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].Objlst[(int)zNewRank.OJ_MsgBox.txText].FileName = zLanguage.txText["msg_Nickname"];
						UICtrl.PrjLst[(int)zNewRank.Proj.MsgBox].visible = true;
						return;
					}
					WWW_AddFriend(UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].Objlst[(int)zNewRank.OJ_RankAll.edNickName].FileName,1);
					break;
				}
				break;
			case zNewRank.Proj.RankUI :
				switch ((zNewRank.OJ_RankUI)Obj)
				{
				case zNewRank.OJ_RankUI.shop :
				case zNewRank.OJ_RankUI.charge :
					// LoadingInfo is shown before the scene change. While it is visible,
					// onScrollButtonClick ignores list taps.
					UICtrl.PrjLst[(int)zNewRank.Proj.LoadingInfo].visible = true;
					Application.LoadLevel("Store");
					break;
				case zNewRank.OJ_RankUI.RUready :
					UICtrl.PrjLst[(int)zNewRank.Proj.LoadingInfo].visible = true;
					Application.LoadLevel("ItemReady");
					break;
				case zNewRank.OJ_RankUI.Tab_All : 
					UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].visible = true; 
					UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].visible = false; 
					break;
				case zNewRank.OJ_RankUI.Tab_Fri : 
					UICtrl.PrjLst[(int)zNewRank.Proj.RankAll].visible = false; 
					UICtrl.PrjLst[(int)zNewRank.Proj.RankFriend].visible = true; 
					break;
				case zNewRank.OJ_RankUI.back  :
					UICtrl.PrjLst[(int)zNewRank.Proj.LoadingInfo].visible = true;
					Application.LoadLevel("Main");
					break;
				case zNewRank.OJ_RankUI.btDebug :
					// Clears both the saved and in-memory sent-gift lists. Rows keep their current
					// Page until the lists are rebuilt.
					PlayerPrefs.SetString("SendFriendList", string.Empty);
					SendFriends.Clear();
					break;
				}
				break;
			case zNewRank.Proj.GoStore :
				switch((zNewRank.OJ_GoStore)Obj)
				{
				case  zNewRank.OJ_GoStore.btCancel : 
					UICtrl.PrjLst[(int)zNewRank.Proj.GoStore].visible = false; 
					break;
				case zNewRank.OJ_GoStore.btOK : 
					UICtrl.PrjLst[(int)zNewRank.Proj.LoadingInfo].visible = true;
					// Sets the "Store" pref to 3 before loading the Store scene.
					PlayerPrefs.SetInt("Store", 3);
					Application.LoadLevel("Store");
					break;
				}
				break;

			}
		}
		// Runs every frame after tap handling, except on frames where a handler above returned
		// early.
		UICtrl.Update();
	}
	
	void FixedUpdate()
	{
		// Shows the loading overlay while any web request is running. Its visibility also blocks
		// list taps in onScrollButtonClick.
		if (zWebdata.RunCnt == 0)
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.Loading].visible = false;
		} 
		else
		{
			UICtrl.PrjLst[(int)zNewRank.Proj.Loading].visible = true;
			UICtrl.PrjLst[(int)zNewRank.Proj.Loading].Objlst[(int)zNewRank.OJ_Loading.loading].Animate(zFPS.FrameCnt);
		}
	}
	
	void OnGUI () 
	{
		// The skin must be set before drawing, because MainSkin can be replaced by SetLanguage.
		GUI.skin = MainSkin;

		UICtrl.DrawAllObject(true);		
  
	}
}
