/*
 * Attribute types that mark manifest classes and fields, and the editor attributes that build
 * lists of option strings for a field. Each ManifestEditorAttribute subclass fills its list from
 * its own source: a static method found by reflection, file or folder names under
 * Application.dataPath, or the nested types and public static field names of TranslationKeys. When
 * nullable is set, EMPTY is put first in the list. The resource, key and group lists are built on
 * the first GetValues call and cached after that. The method and localize lists are rebuilt on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using LanvaTia.App.Localization;

namespace LanvaTia.App.Core.Data
{
    /// <summary>
    /// Inherited = true means a subclass of a marked class also counts as marked when attributes
    /// are read with inheritance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class ManifestAttribute : Attribute
    {
        public ManifestAttribute() { }
    }

    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Field,
        AllowMultiple = false, Inherited = true
    )]
    public class ManifestDescription : Attribute
    {
        public string name;
        public string header;
        public string tooltip;

        public ManifestDescription() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ManifestIdAttribute : Attribute
    {
    }

    [AttributeUsage(
        AttributeTargets.All,
        AllowMultiple = true, Inherited = true
    )]
    public class ManifestEditorAttribute : Attribute
    {
        /// <summary>
        /// Placeholder put at index 0 of any option list whose attribute is nullable.
        /// </summary>
        public const string EMPTY = "--";
        public bool nullable = false;
    }

    public class ManifestReferenceIdAttribute : ManifestEditorAttribute
    {
        public string config;           // references config
        public string key;		        // references key in GlobalConstants
        public List<string> parameters = new List<string>();

        /// <summary>
        /// nullable is set before Init runs, so the arguments are split the same way by both
        /// constructors.
        /// </summary>
        public ManifestReferenceIdAttribute(bool nullable, params string[] arr)
        {
            this.nullable = nullable;
            Init(arr);
        }

        public ManifestReferenceIdAttribute(params string[] arr)
        {
            Init(arr);
        }

        /// <summary>
        /// Splits the arguments by position: the first is config, the last is key and any in
        /// between go to parameters. For example ("Items", "a", "b", "Id") gives config "Items",
        /// parameters [a, b] and key "Id". With a single argument only config is set and key stays
        /// null.
        /// </summary>
        private void Init(params string[] arr)
        {
            for (int i = 0; i < arr.Length; ++i)
            {
                if (i == 0)
                {
                    config = arr[i];
                }
                else if (i == arr.Length - 1)
                {
                    key = arr[i];
                }
                else
                {
                    parameters.Add(arr[i]);
                }
            }
        }

        /// <summary>
        /// False unless both config and key are non-empty, so an attribute built from fewer than
        /// two strings never reports a reference.
        /// </summary>
        public bool HasConfigReference
        {
            get
            {
                return !string.IsNullOrEmpty(config) && !string.IsNullOrEmpty(key) && parameters != null;
            }
        }
    }

    public class ManifestReferenceMethodAttribute : ManifestEditorAttribute
    {
        public readonly Type type;		// The type that contains this method.
        public readonly string method;		// The method that returns list of method names.

        public ManifestReferenceMethodAttribute(Type type, string method, bool nullable)
        {
            this.type = type;
            this.method = method;
            this.nullable = nullable;
        }

        public ManifestReferenceMethodAttribute(Type type, string method)
        {
            this.type = type;
            this.method = method;
        }

        /// <summary>
        /// Returns null when no type or method name is given, or when no public method of that name
        /// exists. Otherwise it calls the method with no target and no arguments and returns its
        /// list.
        /// </summary>
        public List<string> GetValues()
        {
            if (type == null || string.IsNullOrEmpty(method))
            {
                return null;
            }

            // Type.GetMethod(string) only looks at public methods, and it throws if the name is
            // overloaded, which happens outside the try.
            MethodInfo info = type.GetMethod(method);
            if (info == null)
            {
                return null;
            }

            try
            {
                // A return value that is not a List<string> becomes null through the as cast.
                List<string> result = info.Invoke(null, null) as List<string>;
                if (nullable)
                {
                    result.Insert(0, ManifestEditorAttribute.EMPTY);
                }

                return result;
            }
            catch
            {
                // Any exception from the call or the insert is replaced by this one, so the
                // original exception is not passed on.
                throw new Exception("Method " + method + " of type " + type + " much be static");
            }
        }

        public bool HasMethodReference
        {
            get
            {
                return type != null && !string.IsNullOrEmpty(method);
            }
        }
    }

    /**
     * Resource names collected from a folder under the Assets folder
     */
    public class ManifestResourceAttribute : ManifestEditorAttribute
    {
        /// <summary>
        /// Folder path relative to Application.dataPath. It is joined with Path.Combine.
        /// </summary>
        public string url;
        public string extensions;	// csv of file extensions
        protected List<string> caches;

        public ManifestResourceAttribute(string url, string extensions, bool nullable)
        {
            this.url = url;
            this.extensions = extensions;
            this.nullable = nullable;
        }

        public ManifestResourceAttribute(string url, string extensions)
        {
            this.url = url;
            this.extensions = extensions;
        }

        public ManifestResourceAttribute(string url)
        {
            this.url = url;
        }

        public List<string> GetValues()
        {
            // The list is created before the folder check, so the EMPTY entry is already in place
            // when scanning starts.
            if (caches == null)
            {
                caches = new List<string>();
                if (nullable) caches.Add(ManifestEditorAttribute.EMPTY);

                string root = Path.Combine(UnityEngine.Application.dataPath, url);
                if (!System.IO.Directory.Exists(root))
                {
                    UnityEngine.Debug.LogError("Folder not found: " + root);
                    return null;
                }

                // With no extensions given, the list holds the names of every folder nested under
                // root at any depth, and files are ignored. For example
                // Assets/Prefabs/Enemies/Bosses adds "Enemies" and then "Bosses" when url is
                // "Prefabs".
                if (string.IsNullOrEmpty(extensions))
                {
                    ForeachFiles(root, file =>
                    {
                        // do nothing
                    }
                    , folder =>
                    {
                        // Only the last path part is kept as the folder name.
                        caches.Add(Path.GetFileName(folder));
                    }
                    );
                }
                else
                {
                    // Entries are compared exactly as written, so "png,jpg" matches files ending
                    // in .png or .jpg.
                    string[] exts = extensions.Split(',');

                    ForeachFiles(root, file =>
                    {
                        string ext = getExtension(file);
                        // Unity writes a .meta file beside each asset, and these are skipped.
                        if (ext == "meta") return;

                        if (exts.Contains(ext))
                        {
                            // Drops the extension from the file name, so "icon.png" adds "icon".
                            caches.Add(Path.GetFileName(file).Replace("." + ext, string.Empty));
                        }
                    }
                    , folder =>
                    {
                        // do nothing
                    }
                    );
                }
            }

            return caches;
        }

        /// <summary>
        /// Returns the text after the last dot, so "a/b/icon.png" gives "png". With no dot,
        /// LastIndexOf gives -1 and the whole string is returned.
        /// </summary>
        public static string getExtension(string file)
        {
            return file.Substring(file.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// Walks the tree depth first. The files of a folder are visited first, then each subfolder
        /// is passed to actionFolder before recursing into it.
        /// </summary>
        public static void ForeachFiles(string root, Action<string> actionFile, Action<string> actionFolder)
        {
            var files = Directory.GetFiles(root);
            foreach (var file in files)
            {
                actionFile(file);
            }

            var dics = Directory.GetDirectories(root);
            foreach (var folder in dics)
            {
                actionFolder(folder);
                ForeachFiles(folder, actionFile, actionFolder);
            }
        }
    }

    public class ManifestLocalizeAttribute : ManifestEditorAttribute
    {
        public string groupField;

        public ManifestLocalizeAttribute(string groupField, bool nullable)
        {
            this.groupField = groupField;
            this.nullable = nullable;
        }

        public ManifestLocalizeAttribute(string groupField)
        {
            this.groupField = groupField;
        }

        /// <summary>
        /// The group is read from a field of the object holding the attribute, so the list depends
        /// on that object and is not cached.
        /// </summary>
        public List<string> GetValues(object parentObject)
        {
            if (string.IsNullOrEmpty(groupField) || parentObject == null)
            {
                return null;
            }

            string group = getGroup(parentObject);
            if (string.IsNullOrEmpty(group))
            {
                return null;
            }
            // The group value must match the name of a nested type of TranslationKeys. The options
            // are that type's public static field names.
            var type = typeof(TranslationKeys);
            type = type.GetNestedType(group);
            if (type == null)
            {
                return null;
            }
            var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);

            var result = fields.Select(x => x.Name).ToList();
            if (nullable)
            {
                result.Insert(0, ManifestEditorAttribute.EMPTY);
            }

            return result;
        }

        /// <summary>
        /// Looks up a public instance field named by groupField on the parent's runtime type and
        /// returns its value as text, or null when the field is missing or empty.
        /// </summary>
        public string getGroup(object parentObject)
        {
            Type curType = parentObject.GetType();
            var field = curType.GetField(groupField);
            if (field == null)
            {
                return null;
            }
            // A null field value gives an empty string; the "null" comparison covers values whose
            // text is that word.
            string result = Convert.ToString(field.GetValue(parentObject));
            if (string.IsNullOrEmpty(result) || result == "null")
            {
                return null;
            }

            return result;
        }
    }

    public class ManifestLocalizeKeyAttribute : ManifestEditorAttribute
    {
        public string group;
        private List<string> caches;

        public ManifestLocalizeKeyAttribute(string group, bool nullable)
        {
            this.group = group;
            this.nullable = nullable;
        }

        public ManifestLocalizeKeyAttribute(string group)
        {
            this.group = group;
        }

        public List<string> GetValues()
        {
            if (caches == null)
            {
                var type = typeof(TranslationKeys);
                type = type.GetNestedType(group);
                var fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);

                caches = fields.Select(x => x.Name).ToList();
                if (nullable)
                {
                    caches.Insert(0, ManifestEditorAttribute.EMPTY);
                }
            }

            return caches;
        }
    }

    public class ManifestLocalizeGroupAttribute : ManifestEditorAttribute
    {
        /// <summary>
        /// Static, so one list is shared by every instance of this attribute and is built only
        /// once.
        /// </summary>
        private static List<string> caches;

        public ManifestLocalizeGroupAttribute() { }

        public ManifestLocalizeGroupAttribute(bool nullable)
        {
            this.nullable = nullable;
        }

        public List<string> GetValues()
        {
            if (caches == null)
            {
                var type = typeof(TranslationKeys);
                var types = type.GetNestedTypes(BindingFlags.Public);

                caches = types.Select(x => x.Name).ToList();
                if (nullable)
                {
                    caches.Insert(0, ManifestEditorAttribute.EMPTY);
                }
            }

            return caches;
        }
    }
}
