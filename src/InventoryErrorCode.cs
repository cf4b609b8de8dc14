/// <summary>
/// Inventory operation results; Success is zero, and the other values signal failures.
/// </summary>
public enum InventoryErrorCode
{
	Success = 0,
	AlreadyAdded,
	OverLimit,
	Unknow
}
