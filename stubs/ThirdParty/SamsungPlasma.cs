// Stand-in for the Samsung In-App Purchase (Plasma) Unity plugin: no store; a purchase is answered as not paid.
using System.Collections;
using UnityEngine;

public class ItemInformation
{
	public string ItemId = "";
	public string ItemName = "";
	public double ItemPrice;
	public string ItemDescription = "";

	// There is no Java side, so nothing is read from source.
	public ItemInformation(AndroidJavaObject source)
	{
	}
}

/// <summary>
/// Answers each request on the next frame through the listener (which must be a MonoBehaviour,
/// as SamsungIAB is).
/// </summary>
public class PlasmaManager
{
	/// <summary>
	/// Only a test sets this; then purchases are answered as paid.
	/// </summary>
	public static bool AnswerPaid;

	static PlasmaManager instance;
	public PlasmaListener PlasmaListener;

	public static PlasmaManager getInstance()
	{
		if (instance == null) instance = new PlasmaManager();
		return instance;
	}

	public void init(string itemGroupId, bool showSuccessDialog, bool developerMode)
	{
	}

	public void requestItemInformationList(int transactionId, int startNum, int endNum)
	{
		Answer(() => PlasmaListener.onItemInformationListReceived(transactionId, StatusCode.STATUS_CODE_SUCCESS, new ArrayList()));
	}

	public void requestPurchasedItemInformationList(int transactionId, int startNum, int endNum)
	{
		Answer(() => PlasmaListener.onPurchasedItemInformationListReceived(transactionId, StatusCode.STATUS_CODE_SUCCESS, new ArrayList()));
	}

	public void requestPurchaseItem(int transactionId)
	{
		requestPurchaseItem(transactionId, "");
	}

	public void requestPurchaseItem(int transactionId, string itemId)
	{
		bool paid = AnswerPaid;
		Answer(() =>
		{
			PurchasedItemInformation info = null;
			if (paid)
			{
				info = new PurchasedItemInformation(null);
				info.ItemId = itemId;
			}
			PlasmaListener.onPurchaseItemFinished(transactionId, paid ? StatusCode.STATUS_CODE_SUCCESS : StatusCode.STATUS_CODE_CANCEL, info);
		});
	}

	void Answer(System.Action answer)
	{
		((MonoBehaviour)PlasmaListener).StartCoroutine(NextFrame(answer));
	}

	IEnumerator NextFrame(System.Action answer)
	{
		yield return null;
		answer();
	}
}
