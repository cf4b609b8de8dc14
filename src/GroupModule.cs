/*
 * Keeps two handler lists for one group: presenting holds the shown modules, and caching holds
 * hidden ones kept alive for reuse. Show and Hide forward to the virtual OnShow and OnHide, which
 * move a handler between the lists, toggle its game object and call ProcessShow or ProcessHide.
 * Reboot destroys the game objects in both lists and empties them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.ScreenManagement;

public abstract class GroupModule : AbstractGameSystem
{
    [SerializeField] protected Transform root;

    [Zenject.Inject]
    protected UIScreenManager _uiManager;

    protected List<ModuleHandler> presenting = new List<ModuleHandler>();
    protected List<ModuleHandler> caching = new List<ModuleHandler>();

    public ModuleHandler GetPresentingModule(int id)
    {
        // List.Find returns the first handler with a matching Id, or null when none is presenting.
        return presenting.Find(m => m.Id == id);
    }

    public ModuleHandler GetCachingModule(int moduleId)
    {
        return caching.Find(m => m.Id == moduleId);
    }

    public virtual void Reboot()
    {
        presenting.ForEach(m =>
        {
            if (m != null && m.Module != null && m.Module.gameObject != null)
            {
                UnityEngine.Object.DestroyImmediate(m.Module.gameObject);
            }
        });

        presenting.Clear();

        caching.ForEach(m =>
        {
            if (m != null && m.Module != null && m.Module.gameObject != null)
            {
                UnityEngine.Object.DestroyImmediate(m.Module.gameObject);
            }
        });


        caching.Clear();
    }

    /// <summary>
    /// The public entry points forward to virtual hooks, so a subclass can replace how modules are
    /// shown and hidden while callers keep using Show and Hide.
    /// </summary>
    public ModuleHandler Show(ModuleHandler moduleHandler, params object[] args)
    {
        return OnShow(moduleHandler, args);
    }

    public ModuleHandler Hide(ModuleHandler moduleHandler, params object[] args)
    {
        return OnHide(moduleHandler, args);
    }

    static Action<ModuleHandler> adr;

    static Action<ModuleHandler> ads;

    public virtual ModuleHandler OnShow(ModuleHandler handler, params object[] args)
    {
        if (caching.Contains(handler))
        {
            caching.Remove(handler);
            handler.Module.gameObject.SetActive(true);
        }
        presenting.Add(handler);
        // Passing false to SetParent keeps the module's local position, rotation and scale, so it
        // keeps its prefab layout under root.
        handler.Module.transform.SetParent(root, false);
        handler.Module.ProcessShow(args);
        return handler;
    }

    public virtual ModuleHandler OnHide(ModuleHandler handler, params object[] args)
    {
        presenting.Remove(handler);
        handler.Module.ProcessHide(args);
        // A hidden handler is cached rather than destroyed, and a later OnShow with the same
        // handler reactivates the same instance.
        caching.Add(handler);
        handler.Module.gameObject.SetActive(false);
        return handler;
    }

    public virtual ModuleHandler OnCreateModule(ModuleHandler moduleHander)
    {
        return moduleHander;
    }

    public virtual void OnHideChangeScene()
    {
        foreach (var moduleHandler in presenting)
        {
            moduleHandler.Module.OnChangeScene();
        }
    }
}
