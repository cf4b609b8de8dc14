/// <summary>
/// Empty subclass of BaseModule; GroupNotification names it as its target type.
/// </summary>
public class BaseNotification : BaseModule
{
}
