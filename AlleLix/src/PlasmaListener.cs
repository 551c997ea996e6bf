/*
 * Declares the callbacks an implementer receives for item lists, purchased item lists and purchase
 * start and finish. Each callback carries the transaction id of the request it answers and a
 * StatusCode, then the list, ticket or item information.
 */
using UnityEngine;
using System.Collections;

public interface PlasmaListener
{
	void onItemInformationListReceived(int transactionId, 
			StatusCode statusCode, 
			ArrayList itemInformationList);	
		
	void onPurchasedItemInformationListReceived(int transactionId, 
			StatusCode statusCode, 
			ArrayList purchasedItemInformationList);
		
	void onPurchaseItemInitialized(int transactionId, 
			StatusCode statusCode, 
			PurchaseTicket purchaseTicket);
		
	void onPurchaseItemFinished(int transactionId, 
			StatusCode statusCode, 
			PurchasedItemInformation purchasedItemInformation);


}
