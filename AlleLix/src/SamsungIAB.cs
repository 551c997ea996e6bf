/*
 * Turns purchase data returned by the Android in-app purchase plugin into plain C# objects and
 * drives purchases through PlasmaManager. PurchaseTicket and PurchasedItemInformation read every
 * field from an AndroidJavaObject once, in the constructor, and use empty strings when the source
 * is null. SamsungIAB initialises the manager in Start and registers itself as its PlasmaListener.
 * It then sends requests, each tagged with a transaction ID that goes up by one per request.
 * Results come back through the listener callbacks, which store returned lists or set _tempText
 * and _showWindow for the message window, and a finished purchase is reported to the scStore
 * component on the object named "Main".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//********************************************************************* 
// Purchase ticket information class.
//********************************************************************* 
public class PurchaseTicket
{
	// Instance variables
	private	string _itemId;		// Item ID
	private	string _purchaseId;	// Payment or purchase ID
	private string _verifyUrl;	// URL for verifying purchase
	private string _param1;		// Optional data provided by the application
	private string _param2;		// Optional data provided by the application
	private string _param3;		// Optional data provided by the application
	//****************************************************************** 
	// Create a PurchaseTicket object from the AndroidJavaObject.
	// Parameters:
	//		source : PurchaseTicket AndroidJavaObject
	//****************************************************************
	public PurchaseTicket(AndroidJavaObject source)
	{
		// A null source gives a ticket whose six fields are all empty strings, so the getters
		// never return null for such a ticket.
		if(source != null)
		{
			// Fields are read from Java only here; the getters and setters below touch only these
			// C# fields and never call back into the Java object.
			_itemId = source.Call<string>("getItemId");
			_purchaseId = source.Call<string>("getPurchaseId");
			_verifyUrl = source.Call<string>("getVerifyUrl");
			_param1 = source.Call<string>("getParam1");
			_param2 = source.Call<string>("getParam2");
			_param3 = source.Call<string>("getParam3");
		}
		else
		{
			_itemId = "";
			_purchaseId = "";
			_verifyUrl = "";
			_param1 = "";
			_param2 = "";
			_param3 = "";
		}
	}
	//****************************************************************** 
	// Returns the item ID.
	// Returns:
	//		the item ID in String type
	//****************************************************************** 
	public string getItemId()
	{
		return _itemId;
	}
	//****************************************************************** 
	// Sets the item ID.
	// Parameters:
	//		itemId : the item ID
	//****************************************************************** 
	public void setItemId(string itemId)
	{
		// Setters change only this wrapper, not the AndroidJavaObject it was built from.
		_itemId = itemId;
	}
	//****************************************************************** 
	// Returns the purchase ID.
	// Returns:
	//		the purchase ID in String type
	//****************************************************************** 
	public string getPurchaseId()
	{
		return _purchaseId;
	}
	//****************************************************************** 
	// Sets the purchase ID.
	// Parameters:
	//		purchaseId : the purchase ID
	//****************************************************************** 
	public void setPurchaseId(string purchaseId)
	{
		_purchaseId = purchaseId;
	}
	//****************************************************************** 
	// Returns the URL for verifying a purchase.
	// Returns:
	//		the URL for verifying a purchase in String type
	//****************************************************************** 
	public string getVerifyUrl()
	{
		return _verifyUrl;
	}
	//********************************************************************* 
	// Sets the URL for verifying a purchase.
	// Parameters:
	//		verifyUrl : the verifying URL
	//********************************************************************* 
	public void setVerifyUrl(string verifyUrl)
	{
		_verifyUrl = verifyUrl;
	}
	//********************************************************************* 
	// Returns the optional data param1 passed by an application.
	// Returns:
	//		the optional data in String type
	//********************************************************************* 
	public string getParam1()
	{
		return _param1;
	}
	//********************************************************************* 
	// Sets the optional data param1 for an application.
	// Parameters:
	//		param1 : the optional data
	//********************************************************************* 
	public void setParam1(string param1)
	{
		_param1 = param1;
	}
	//********************************************************************* 
	// Returns the optional data param2 passed by an application.
	// Returns:
	//		the optional data in String type
	//********************************************************************* 
	public string getParam2()
	{
		return _param2;
	}
	//********************************************************************* 
	// Sets the optional data param2 for an application.
	// Parameters:
	//		param2 : the optional data
	//********************************************************************* 
	public void setParam2(string param2)
	{
		_param2 = param2;
	}
	//********************************************************************* 
	/// <summary>
	/// Getter/Setter for Param3.
	/// This method returns the optional data param3 passed by an application.
	/// getParam3() , setParam3()
	/// param3: the optional data
	/// </summary>
	public string getParam3()
	{
		return _param3;
	}
	//********************************************************************* 
	// Sets the optional data param3 for an application.
	// Parameters:
	//		param3 : the optional data
	//********************************************************************* 
	public void setParam3(string param3)
	{
		_param3 = param3;
	}
}

/// <summary>
/// Extends ItemInformation, whose constructor runs first on the same source, and adds the payment
/// ID and the purchase date, both kept as text.
/// </summary>
public  class PurchasedItemInformation : ItemInformation {

	// Instance variables
	private string _paymentId;		// Purchase Id
	private string _purchaseDate;	// Date and time when the item was purchased

	//********************************************************************* 
	// Create a PurchasedItemInformation object from the AndroidJavaObject.
	// Parameters:
	//		source : purchasedItem AndroidJavaObject
	//********************************************************************* 
	public PurchasedItemInformation(AndroidJavaObject source): base(source)
	{
		if(source != null)
		{
			//Because the return value of getPurchaseDate() is Date class, 
			//the return value of getPurchaseDate is null in Android plugin side. 
			//So change Date class to String class to fix this problem.
			AndroidJavaObject rawClass = source.Call<AndroidJavaObject>("getPurchaseDate"); 
			// The stored date is whatever the Java object's toString() produces, so its format is
			// decided on the Java side and is never parsed here.
			_purchaseDate = rawClass.Call<string>("toString"); 
			_paymentId = source.Call<string>("getPaymentId");
		}
		else{
			// As in PurchaseTicket, a null source leaves both added fields as empty strings.
			_purchaseDate = "";
			_paymentId = "";
		}
	}
	//********************************************************************* 
	/// <summary>
	/// Getter/Setter for PaymentId.
	/// This method returns the purchase ID.
	/// </summary>
	/// <value>
	///	PurchaseId: the purchase ID in String type
	///  </value>
	/// <returns>
	///	Purchase Id
	///	</returns>
	public string PaymentId
	{
		get { return _paymentId; } 
		set { _paymentId = value; }
	}
	//********************************************************************* 
	/// <summary>
	/// Getter/Setter for PurchaseDate.
	/// This method returns the purchase date.
	/// </summary>
	/// <value>
	/// purchaseDate: the purchase date in String type
	///  </value>
	/// <returns>
	///	the purchase date in String type
	///	</returns>
	public string PurchaseDate
	{
		get { 
			return _purchaseDate; 
		}
		set { 
			_purchaseDate = value; 
		}
	}
}

/// <summary>
/// Listener component: the public on… methods below receive the results of the requests made here
/// and record the state that the GUI helper methods read back.
/// </summary>
public class SamsungIAB : MonoBehaviour, PlasmaListener {
	
	
	/// <summary>
	/// Passed as the last argument of both list requests, after a fixed 1.
	/// </summary>
	private const int _ITEM_LIST_REQUEST_COUNT = 90;

	/// <summary>
	/// Group ID handed to PlasmaManager.init in Start.
	/// </summary>
	private const string _ITEM_GROUP_ID = "100000032381";
	/// <summary>
	/// Null until Start runs, so BuyItem and every request helper require Start to have run first.
	/// </summary>
	private PlasmaManager _plasmaManager;
	
	/// <summary>
	/// Both lists stay null until their first STATUS_OK callback; the Show…List helpers skip
	/// drawing while they are null.
	/// </summary>
	private ArrayList _ItemInformationList;
	private ArrayList _PurchasedItemInformationList;
	/// <summary>
	/// Set by every error callback and by picking a purchased item; only the Exit button in
	/// WindowFunc clears it.
	/// </summary>
	private bool _showWindow;
	/// <summary>
	/// Incremented after every request, so each call gets a distinct ID starting at 0; the
	/// callbacks receive the ID back but do not read it.
	/// </summary>
	private int _transactionId;
	
	/// <summary>
	/// Message shown in the window; each callback or item click replaces it, except
	/// onPurchaseItemFinished, which builds it in several steps.
	/// </summary>
	private string _tempText = string.Empty;
	
	/// <summary>
	/// Static, so one dictionary is shared by every instance and kept across scene loads until
	/// Start clears it.
	/// </summary>
	public static Dictionary<string,string> SellItems =  new Dictionary<string, string>();
	
	/// <summary>
	/// Lookup table for BuyItem(int); valid indexes are 0 to 3.
	/// </summary>
	string[] ItemStr = new string[]{"000000065663","000000065664","000000065665","000000065666"}; 
	
	
	//-------------------------------
	// Interface Implementations
	//-------------------------------
	
	void Start()
	{
		SellItems.Clear();
		_plasmaManager = PlasmaManager.getInstance();
		
		// The two flags are passed as true, and the listener is assigned right after init.
		_plasmaManager.init(_ITEM_GROUP_ID, true,true);

		// set the PlasmaListener
		_plasmaManager.PlasmaListener = this;
	}
	
	public void BuyItem(int ItemIdx)
	{
		// For example BuyItem(2) buys ItemStr[2]; an index outside 0–3 throws
		// IndexOutOfRangeException.
		BuyItem(ItemStr[ItemIdx]);
	}
	
	public void BuyItem(string ItemId)
	{
		// Post-increment sends the current ID and then advances it: the first purchase uses 0, the
		// next 1. The outcome is reported through the listener callbacks, not returned by this
		// call.
		_plasmaManager.requestPurchaseItem(_transactionId++, ItemId);  
	}	
	
	
	
	
	void	OnGUI()
	{
	}
	
	//-------------------------------
	// Demonstration Code
	//-------------------------------
	void WindowFunc (int windowID)
	{
		// Both window IDs draw the same message and Exit button.
		switch (windowID)
		{
		case 0:
			GUI.Label (new Rect (10, 15, 400, 100), _tempText);
			
			if (GUI.Button (new Rect (200, 100, 100, 50), "Exit")) {
				_showWindow = false;
			}
			break;
		case 1:
			GUI.Label (new Rect (10, 15, 400, 100), _tempText);
			
			if (GUI.Button (new Rect (200, 100, 100, 50), "Exit")) {
				_showWindow = false;
			}
			break;
		}
	}
	
	//Show Simple Purchase Button.
	void ShowSimplePurchaseButton()
	{
		// This overload of requestPurchaseItem is called with only a transaction ID and no item
		// ID.
		if (GUI.Button (new Rect (Screen.width / 2 - 100, 0f, 200f, 100f), new GUIContent ("Simple Purchase"))) {
			_plasmaManager.requestPurchaseItem (_transactionId++);
		}
	}

	//Show request itemInformationList button.
	void ShowRequestItemInformationButton()
	{
		// Placed at one eighth of the screen width minus 10, the same x as the item buttons drawn
		// by ShowItemInformationList.
		if (GUI.Button (new Rect ((Screen.width / 8 - 10), 0, 200.0f, 100.0f), new GUIContent ("Request ItemInformationList"))) 
		{
			_plasmaManager.requestItemInformationList (_transactionId++, 1, _ITEM_LIST_REQUEST_COUNT);
		}
	}
	
	//Show Request PurchasedItemInformation button.
	void ShowRequestPurchasedItemInformationButton()
	{
		// Right-hand counterpart, at the same x as the purchased-item buttons.
		if (GUI.Button (new Rect ((Screen.width) - (Screen.width / 8) - 190, 0, 250.0f, 100.0f), new GUIContent ("Request PurchasedItemInformation"))) 
		{
			_plasmaManager.requestPurchasedItemInformationList (_transactionId++, 1, _ITEM_LIST_REQUEST_COUNT);
		}
	}
	
	//Show ItemInformation List.
	//Create buttons as many as ItemList.
	void ShowItemInformationList()
	{
		if (_ItemInformationList != null) 
		{
			for (int i = 0;	i < _ItemInformationList.Count; i++) {
				// Buttons stack downward 60 pixels apart from y = 110; for example the third item
				// (i = 2) is drawn at y = 230.
				Rect buttonRect = new Rect ((Screen.width / 8 - 10), (110) + (i * 60), 200, 50);
			    // Entries are cast to ItemInformation, so the stored list must hold only that
			    // type.
			    double Price = ((ItemInformation)_ItemInformationList[i]).ItemPrice;
				// The button label is the item price, and a click buys that entry's ItemId.
				if (GUI.Button (buttonRect, Price.ToString() )) {
					_plasmaManager.requestPurchaseItem (_transactionId++, ((ItemInformation)_ItemInformationList [i]).ItemId);
				}
			}
		}
	}
	
	//Show PurchasedItemInformation List.
	void ShowPurchasedItemInformationList()
	{
		// 요청한 구매정보가있으면
		if (_PurchasedItemInformationList != null) 
		{
			for (int i = 0;	i < _PurchasedItemInformationList.Count; i++) {
				// Right-hand column, with the same 60-pixel spacing as the item list.
				Rect buttonRect = new Rect ((Screen.width) - (Screen.width / 8) - (190), (110) + (i * 60), 200, 50);
				if (GUI.Button(buttonRect, ((PurchasedItemInformation)_PurchasedItemInformationList[i]).ItemName))
				{
					// Builds a four-line detail text for the clicked item and opens the message
					// window.
					_tempText = "Item Name = " + ((PurchasedItemInformation)_PurchasedItemInformationList[i]).ItemName +"\n";
					_tempText += "PaymentId = " + ((PurchasedItemInformation)_PurchasedItemInformationList[i]).PaymentId+"\n";
					_tempText += "Description = " + ((PurchasedItemInformation)_PurchasedItemInformationList[i]).ItemDescription+"\n";
					_tempText += "Purchase Date = " + ((PurchasedItemInformation)_PurchasedItemInformationList[i]).PurchaseDate;
					_showWindow = true; 
				}
			}
		}
	}
	
	//-------------------------------
	// Implements of PlasmaListener
	//-------------------------------
	
	// 상품리스트 요청 이벤트리스너
	public void onItemInformationListReceived(int transactionId, StatusCode statusCode, ArrayList itemInformationList)
	{
		// Only STATUS_OK replaces the stored list; on any error the previous list is kept and the
		// status is shown instead.
		switch(statusCode)
		{
		case StatusCode.STATUS_OK:			//return if no error occurs.
			_ItemInformationList = itemInformationList;
 			break;
		default:							//print error code.
			_tempText = "Error getting ItemInformationList. Status code returned is " + statusCode;
			_showWindow = true;
			break;
		}
	}
	
	//Purchased item initialized.
	public void onPurchaseItemInitialized(int transactionId, StatusCode statusCode, PurchaseTicket purchaseTicket)
	{
		// Success is only logged here; the purchase result itself is handled in
		// onPurchaseItemFinished.
		switch(statusCode)
		{
		case StatusCode.STATUS_OK:			//return if no error occurs.
			Debug.Log ("Purchase Item Initialized");
			break;
		default:							//print error code.
			_tempText = "Purchase item failed. Status code returned is " + statusCode;
			_showWindow = true;
			break;
		}
	}
	
	public void onPurchaseItemFinished(int transactionId, StatusCode statusCode, PurchasedItemInformation purchasedItemInformation)
	{
		switch(statusCode)
		{
		case StatusCode.STATUS_OK:			//return if no error occurs.
			// Both branches look up the object named "Main" and its scStore component, so that
			// object must exist in the loaded scene whenever a purchase finishes.
			GameObject Temp = GameObject.Find("Main");
			scStore s = Temp.GetComponent<scStore>();
			// scStore is told of the success before the details are formatted for the window.
			s.onIAB_OK();
			_tempText = "Item Name = " + purchasedItemInformation.ItemName +"\n";
			_tempText += "Item Price = " + purchasedItemInformation.ItemPrice.ToString() +"\n";			
			_tempText += "PaymentId = " + purchasedItemInformation.PaymentId +"\n";
			_tempText += "Description = " + purchasedItemInformation.ItemDescription +"\n";
			_tempText += "Purchase Date = " + purchasedItemInformation.PurchaseDate;
			_showWindow = true;
			break;
		// Every status other than STATUS_OK is reported to scStore as onIAB_Canceled.
		default:	
			GameObject Temp1 = GameObject.Find("Main");
			scStore s1 = Temp1.GetComponent<scStore>();			
			s1.onIAB_Canceled();
			_tempText = "Purchase Item failed. Status code returned is " + statusCode;
			_showWindow = true;
			break;
		}
		
		// Runs after either branch, so the log always records the text just built.
		Debug.Log(_tempText);
	}
	
	public void onPurchasedItemInformationListReceived(int transactionId, StatusCode statusCode, ArrayList purchasedItemInformationList)
	{
		switch(statusCode)
		{
		case StatusCode.STATUS_OK:			//return if no error occurs.
			// As with the item list, an error keeps the previous purchased list.
			_PurchasedItemInformationList = purchasedItemInformationList;
			break;
		default:							//print error code.
			_tempText = "Error getting PurchasedItemInformationList Status code returned is " + statusCode;
			_showWindow = true;
			break;
		}
	}
	
	
	
	
}
