/*
 * Carries one module id, its show arguments and its callbacks. The builder methods OnInstantiated,
 * OnInjected, OnShow and OnHide each store a single callback, replacing any earlier one, and
 * return this for chaining. Assigning Module binds the handler to the module through SetHandler
 * and then runs the instantiated callback; Injected, Show and Hide run the other callbacks later.
 * Typed callbacks are wrapped in BaseDelegate subclasses, which take their arguments from an
 * object array and cast them.
 */
using System;

public class ModuleHandler
{
    public int Id { get; private set; }
    public object[] ShowArgs { get; private set; }
    public object[] HideArgs { get; private set; }
    /// <summary>
    /// The setter calls SetHandler on the new module before running the instantiated callback, so
    /// that callback can already read Module through this handler.
    /// </summary>
    public BaseModule Module
    {
        get { return _module; }
        set
        {
            _module = value;
            _module.SetHandler(this);
            _onInstantiated.Do();
        }
    }

    BaseModule _module;
    Action _onInstantiated;
    Action _onInjected;
    BaseDelegate _onShow;
    BaseDelegate _onHide;

    /// <summary>
    /// The params array is stored as ShowArgs; calling with only an id stores an empty array.
    /// </summary>
    public ModuleHandler(int id, params object[] args)
    {
        Id = id;
        ShowArgs = args;
    }

    public ModuleHandler OnInstantiated(Action action)
    {
        _onInstantiated = action;
        return this;
    }

    public ModuleHandler OnInjected(Action action)
    {
        _onInjected = action;
        return this;
    }

    public ModuleHandler OnHide(Action action)
    {
        _onHide = BaseDelegate.Create(action);
        return this;
    }

    public ModuleHandler OnHide<T>(Action<T> action)
    {
        _onHide = BaseDelegate.Create(action);
        return this;
    }

    public ModuleHandler OnHide<T, U>(Action<T, U> action)
    {
        _onHide = BaseDelegate.Create(action);
        return this;
    }

    public ModuleHandler OnShow(Action action)
    {
        _onShow = BaseDelegate.Create(action);
        return this;
    }

    public ModuleHandler OnShow<T>(Action<T> action)
    {
        _onShow = BaseDelegate.Create(action);
        return this;
    }

    public ModuleHandler OnShow<T, U>(Action<T, U> action)
    {
        _onShow = BaseDelegate.Create(action);
        return this;
    }

    public void Injected()
    {
        _onInjected.Do();
    }

    public void Show(params object[] args)
    {
        // The stored callback runs only if one was registered, and the arguments reach OnExecute
        // unchanged.
        if (_onShow != null)
            _onShow.OnExecute(args);
    }

    public void Hide(params object[] args)
    {
        if (_onHide != null)
            _onHide.OnExecute(args);
    }

    public void Test()
    {
        OnShow<int>(CallBackInt);
    }

    public void CallBackInt(int i)
    {
        
    }

    public class BaseDelegate
    {
        public virtual void OnExecute(params object[] args) { }

        public static BaseDelegate Create<T, U>(Action<T, U> callBack)
        {
            return new TwoArgDelegate<T, U> { _callBack = callBack };
        }

        public static BaseDelegate Create<T>(Action<T> callBack)
        {
            return new OneArgDelegate<T> { _callBack = callBack };
        }

        public static BaseDelegate Create(Action callBack)
        {
            return new NoneArgDelegate { _callBack = callBack };
        }
    }
    
    public class NoneArgDelegate : BaseDelegate
    {
        public Action _callBack;
        
        public override void OnExecute(params object[] args)
        {
            if(_callBack != null)
            {
                _callBack();
            }
        }
    }

    public class OneArgDelegate<T> : BaseDelegate
    {
        public Action<T> _callBack;
        
        public override void OnExecute(params object[] args)
        {
            // This condition is true only for an empty array, so with no arguments the callback is
            // skipped; with one or more, args[0] is cast to T, and an argument of another type
            // throws InvalidCastException.
            if(args.Length != 1 && args.Length == 0)
            {
                return;
            }

            if(_callBack != null)
            {
                T t = (T) args[0];
                _callBack(t);
            }
        }
    }

    public class TwoArgDelegate<T, U> : BaseDelegate
    {
        public Action<T, U> _callBack;
        
        public override void OnExecute(params object[] args)
        {
            // This is true only when fewer than two arguments arrive; otherwise the first two are
            // cast to T and U, and any extra arguments are ignored.
            if(args.Length != 2 && args.Length < 2)
            {
                return;
            }

            if(_callBack != null)
            {
                T t = (T) args[0];
                U u = (U) args[1];
                _callBack(t,u);
            }
        }
    }
}
