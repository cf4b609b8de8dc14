using UnityEngine.UI;
/// <summary>
/// Dialog group that dims the background and routes windows through the UI screen manager instead
/// of the base caching path.
/// </summary>
public class GroupDailog : GroupModule
{
    public Image imgBlack;

    /// <summary>
    /// Skips the base OnShow, so the handler is not removed from caching here.
    /// </summary>
    public override ModuleHandler OnShow(ModuleHandler moduleHandler, params object[] args)
    {
        presenting.Add(moduleHandler);
        imgBlack.enabled = true;
        // Moves the dimmer to the top before the dialog is presented, so the new dialog draws
        // above it.
        imgBlack.transform.SetAsLastSibling();

        // add to ui screen manager
        _uiManager.PresentWindow(moduleHandler.Module.window);

        moduleHandler.Module.ProcessShow(args);
        return moduleHandler;
    }

    /// <summary>
    /// Skips the base OnHide, so the handler is not moved to caching or deactivated here.
    /// </summary>
    public override ModuleHandler OnHide(ModuleHandler moduleHandler, params object[] args)
    {
        // With no presented modules left the dimmer is turned off; otherwise the last presented
        // module is raised above the dimmer.
        presenting.Remove(moduleHandler);
        if (presenting.Count == 0)
        {
            imgBlack.enabled = false;
        }
        else
        {
            var previous = presenting[presenting.Count - 1];
            previous.Module.transform.SetAsLastSibling();
        }

        // remove module from ui screen manager
        moduleHandler.Module.window.Remove(null);

        moduleHandler.Module.ProcessHide(args);
        return moduleHandler;
    }
}
