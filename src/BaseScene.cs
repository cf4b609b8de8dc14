/// <summary>
/// Empty subclass of BaseModule; GroupScene names it as its target type, and Constellation
/// registers it directly.
/// </summary>
public class BaseScene : BaseModule
{
}
