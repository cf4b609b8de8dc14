/*
 * Serves as the base for UI modules: ProcessShow and ProcessHide first run the subclass's OnShow
 * or OnHide hook, then forward the same arguments to Handler, while Hide asks the injected
 * ModuleManager to hide this module's Handler. SetHandler must run before any of these, since all
 * three use Handler.
 */
using UnityEngine;
using Zenject;
using LanvaTia.Widget;

public class BaseModule : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public UIWindow window;
    
    public ModuleHandler Handler { get; private set; }
    
    [Inject]
    protected ModuleManager _moduleManager;
    
    public void SetHandler(ModuleHandler handler)
    {
        Handler = handler;
    }

    public void ProcessShow(params object[] args)
    {
        OnShow(args);
        Handler.Show(args);
    }

    public void ProcessHide(params object[] args)
    {
        OnHide(args);
        Handler.Hide(args);
    }
    
    public void Hide(params object[] args)
    {
        _moduleManager.Hide(Handler, args);
    }
    
    public virtual void OnShow(params object[] args)
    {
        
    }
    
    public virtual void OnHide(params object[] args)
    {
        
    }

    public virtual void OnChangeScene()
    {

    }
}
