/*
 * Declares status codes for the item and purchase calls, with STATUS_OK sharing zero with success,
 * plus a gender value whose None is -1 and an empty internal class.
 */
using UnityEngine;

public enum StatusCode{
	STATUS_CODE_SUCCESS = 0
	,STATUS_OK = STATUS_CODE_SUCCESS
	,STATUS_CODE_CANCEL = 100
	,STATUS_CODE_NETWORKERROR = 200
	,STATUS_CODE_PROCESSERROR = 9000
	,STATUS_CODE_SERVICEUNAVAILABLE = 9200
	,STATUS_CODE_ITEMGROUPIDNOTFOUND = 9201
	,STATUS_CODE_PAYMENTIDNOTFOUND = 9203
	,STATUS_CODE_ITEMIDNOTFOUND = 9207
	}

public enum VungleGender{
	None = -1,
	Male = 0,
	Female = 1
}

internal class EmptyMarker
{
}
