/// <summary>
/// Scene group tagged with the Scenes prefix and the BaseScene target; Scenes registers modules
/// hosted by it.
/// </summary>
[Group("Scenes", typeof(BaseScene))]
public class GroupScene : GroupModule
{
}
