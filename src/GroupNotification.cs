/// <summary>
/// Notification group tagged with the Notifications prefix and the BaseNotification target; all
/// behavior is inherited.
/// </summary>
[Group("Notifications", typeof(BaseNotification))]
public class GroupNotification : GroupModule
{
}
