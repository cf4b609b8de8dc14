namespace Zenject
{
    public enum LoadSceneContainerMode
    {
        // Default, do not nest - a new scene results in a new container as a child to the root container
        None,
        // Nest the new scene container as child to the current container
        Child,
        // Sibling nest to current container
        Sibling
    }
}
