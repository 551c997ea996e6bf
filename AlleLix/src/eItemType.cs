/// <summary>
/// Shop items by index, as in scItemReady's ItemPrice and scRunFox's ItemsInfo; 7 marks an empty
/// slot.
/// </summary>
public enum eItemType
{
	SpeedDown = 0,
	JackpotTime,
	TwoGold,
	TenGold,
	FreeRed,
	Long500m,
	Long1500m
}
