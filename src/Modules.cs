using System.Collections.Generic;
using System;

// Use when create class representative module
//
// public class ModulePuzzle {} is weird
// public class PuzzleModule {} is wrong
// public class PuzzleModuleController {} is ok 
//
public static class Modules
{

    /// <summary>
    /// Ids must be unique, since Dictionary.Add throws on a duplicate. The type argument is not
    /// stored.
    /// </summary>
    public static void Regis(int id, Type type, string name, string category, string bunlde, string path, Type group)
    {
        _metas.Add(id, new Meta { id = id, name = name, category = category, bundle = bunlde, path = path, group = group });
    }

    /// <summary>
    /// The getters throw KeyNotFoundException for an id that was never registered.
    /// </summary>
    public static string GetName(int id)
    {
        return _metas[id].name;
    }

    public static string GetBundle(int id)
    {
        return _metas[id].bundle;
    }

    public static string GetPath(int id)
    {
        return _metas[id].path;
    }

    public static string COMMON_CATEGORY = "COMMON_CATEGORY";
    /// <summary>
    /// This is public and mutable, so any code can add entries or clear the registry.
    /// </summary>
    public static Dictionary<int, Meta> _metas = new Dictionary<int, Meta>();

    public class Meta
    {
        public int id;
        public string path;
        public string bundle;
        public string name;
        public string category;
        public Type group;
    }

}
