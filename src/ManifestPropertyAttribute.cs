/*
 * Attributes that mark serialized fields, most of them carrying a nullable flag from
 * ManifestPropertyAttribute and a None constant of 0. Three of them also produce data.
 * LocalizeIdAttribute reads a group id from a sibling field of the owning object.
 * ReferrenceMethodAttribute calls a static method for a list of choices. ResourcesPathAttribute
 * lists file or folder names found under a path in the project's data folder. When nullable is
 * true, the two list sources put an extra entry first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public class ManifestPropertyAttribute : PropertyAttribute
{
    /// <summary>
    /// Whether the field may be left unset; the list-producing subclasses add an extra first entry
    /// when this is true.
    /// </summary>
    public bool nullable;
    public ManifestPropertyAttribute(bool nullable = true)
    {
        this.nullable = nullable;
    }
}

public class GameEventIdAttribute : PropertyAttribute
{
    public const int None = 0;
    public const int AnyEvent = -1;
    public GameEventIdAttribute()
    {
    }
}
public class CollectionIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public CollectionIdAttribute(bool nullable = true):base(nullable)
    {
    }
}
public class RewardBundleIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public RewardBundleIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}
public class CutsceneIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public CutsceneIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}
public class DialogIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public DialogIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}

public class CharacterIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public CharacterIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}

public class GameItemIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public GameItemIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}

public class MissionIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public MissionIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}

public class QuestIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public QuestIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}

public class TabletalkIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public TabletalkIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}
public class LocalizeGroupIdAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public LocalizeGroupIdAttribute(bool nullable = true) : base(nullable)
    {
    }
}
public class LocalizeIdAttribute : ManifestPropertyAttribute
{
    /// <summary>
    /// Name of a public field on the same object that holds the localization group.
    /// </summary>
    public string groupFieldName;
    public LocalizeIdAttribute(string groupFieldName,bool nullable = true) : base(nullable)
    {
        this.groupFieldName = groupFieldName;
    }
    /// <summary>
    /// Looks up groupFieldName by reflection on parent's runtime type and returns its value as a
    /// string. A missing field, a null value, an empty string or the text "null" all give null.
    /// </summary>
    public string GetLocalizeGroup(object parent)
    {
        Type type = parent.GetType();
        FieldInfo fieldInfo = type.GetField(groupFieldName);
        if (fieldInfo == null)
            return null;
        
        object groupValue = fieldInfo.GetValue(parent);
        if (groupValue == null)
            return null;

        string groupId = groupValue.ToString();

        if (string.IsNullOrEmpty(groupId) || groupId == "null")
            return null;
        
        return groupId;
    }
}

public class ReferrenceMethodAttribute : ManifestPropertyAttribute
{
    public Type classType;
    public string method;
    public ReferrenceMethodAttribute(Type type,string method,bool nullable = true):base(nullable)
    {
        this.classType = type;
        this.method = method;
    }

    public List<string> GetValues()
    {
        if (classType == null || string.IsNullOrEmpty(method))
            return null;

        // GetMethod with only a name finds a public method. Any failure inside the try, such as
        // invoking a non-static method with a null target, is rethrown with a single message.
        var methodInfo = classType.GetMethod(method);
        if (methodInfo == null)
            return null;
        try
        {
            var values = methodInfo.Invoke(null,null) as List<string>;
            if (nullable)
            {
                // The returned list gets an empty string at index 0, so ["A", "B"] becomes ["",
                // "A", "B"].
                values.Insert(0,string.Empty);
            }
            return values;
        }
        catch
        {
            throw new Exception("Method " + method + " of type " + classType + " much be static");
        }
    }

    public bool HasMethodReference { get { return classType != null &&!string.IsNullOrEmpty(method); } }
}

public class ResourcesPathAttribute : ManifestPropertyAttribute
{
    public const int None = 0;
    public string resourcesPath;
    public string ext;
    protected List<string> caches;
    public ResourcesPathAttribute(string path,string extensions, bool nullable = true) : base(nullable)
    {
        this.resourcesPath = path;
        this.ext = extensions;
    }

    /// <summary>
    /// Builds the list once and caches it. If the folder is missing, the first call logs an error
    /// and returns null, but caches is already set, so later calls return that partial list.
    /// </summary>
    public List<string> GetValues()
    {
        if (caches == null)
        {
            caches = new List<string>();
            if (nullable)
            {
                caches.Add("--");
            }
            // resourcesPath is relative to Application.dataPath, which is the project's Assets
            // folder in the editor.
            string pathtemp = Path.Combine(Application.dataPath, resourcesPath);
            if (!Directory.Exists(pathtemp))
            {
                Debug.LogError("Folder not found: " + pathtemp);
                return null;
            }

            // With no extensions, lists the last segment of every folder at any depth. With
            // extensions, lists matching file names with the extension removed and skips .meta
            // files.
            if (string.IsNullOrEmpty(ext))
            {
                ForeachFiles(pathtemp, (file) =>
                {
                }, (folder) =>
                {
                    caches.Add(folder.Substring(folder.LastIndexOf("/") + 1));
                });
            }
            else
            {
                string[] exts = ext.Split(new[] { ',' });
                ForeachFiles(pathtemp, (file) =>
                {
                    string ex = getExtension(file);
                    if (ex == "meta")
                        return;
                    if (Array.Exists(exts, (e) => e == ex))
                    {
                        // With ext "png,prefab", the file ".../Icons/coin.png" yields "coin".
                        caches.Add(file.Substring(file.LastIndexOf("/") + 1).Replace("."+ex,string.Empty));
                    }
                }, (folder) =>
                {
                });
            }
        }
        
        return caches;
    }

    public static string getExtension(string file)
    {
        // Returns the text after the last dot, or the whole string when there is no dot, since
        // LastIndexOf then gives -1.
        return file.Substring(file.LastIndexOf('.') + 1);
    }

    /// <summary>
    /// Walks depth-first: a folder's files are visited before its subfolders, and each subfolder's
    /// action runs before its own contents.
    /// </summary>
    public static void ForeachFiles(string root, Action<string> actionFile, Action<string> actionFolder)
    {
        var pathtemp = Directory.GetFiles(root);
        foreach (var item in pathtemp)
        {
            actionFile(item);
        }
        var foldertemp = Directory.GetDirectories(root);
        foreach (var item in foldertemp)
        {
            actionFolder(item);
            ForeachFiles(item, actionFile, actionFolder);
        }
    }
}
