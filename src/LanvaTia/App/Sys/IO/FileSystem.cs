/*
 * Static file helpers that place relative paths under Application.temporaryCachePath through
 * ResolvePath, while a true skipPathResolve uses the path unchanged. Reads return ReadResponse
 * objects that record whether the file existed and whether reading, or JSON decoding, succeeded,
 * catching errors from reading. ReadJSONFileAndMake adds TinyJSON decoding on top of ReadFile.
 * Writes first create the parent folder, then return whether the write went through.
 */
using System;

using UnityEngine;
using TinyJSON;
using System.IO;

namespace LanvaTia.App.Sys.IO
{
    public static class FileSystem
    {
        /// <summary>
        /// Strips only one leading '/' or '\\', so "//a" becomes "/a". Null or empty paths are left
        /// as they are.
        /// </summary>
        private static void RemoveLeadingSlash(ref string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                if (path[0] == '/' || path[0] == '\\')
                {
                    path = path.Substring(1);
                }
            }
        }

        public static string GetFileExtension(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        public static string GetFileName(string path, bool includeFileExtension)
        {
            return includeFileExtension ? System.IO.Path.GetFileName(path) : System.IO.Path.GetFileNameWithoutExtension(path);
        }

        public static string GetDirectoryName(string path)
        {
            return System.IO.Path.GetDirectoryName(path);
        }

        /// <summary>
        /// A path with an extension is taken as a file path and its folder is created instead, so a
        /// folder name containing a dot is treated the same way. Directory.CreateDirectory also
        /// creates any missing parent folders.
        /// </summary>
        public static void CreateDirectory(string path, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            if (!string.IsNullOrEmpty(GetFileExtension(path)))
            {
                path = System.IO.Path.GetDirectoryName(path);
            }

            if (!DirectoryExists(path, true))
            {
                System.IO.Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Overwrites an existing destination file and creates its folder first.
        /// </summary>
        public static void CopyFile(string path, string destinationPath, bool skipPathResolve)
        {
            path = skipPathResolve ? path : ResolvePath(path);
            destinationPath = skipPathResolve ? destinationPath : ResolvePath(destinationPath);

            if (!string.IsNullOrEmpty(GetFileExtension(destinationPath)))
            {
                CreateDirectory(destinationPath, true);
            }
            else
            {
                // With no extension, the folder is everything before the last '/', so
                // "/cache/Export/data" gives "/cache/Export".
                var minIndexOf = destinationPath.LastIndexOf("/");
                var maxIndexOf = destinationPath.LastIndexOf("/");
                
                var directory = destinationPath.Substring(0, System.Math.Max(maxIndexOf, minIndexOf));

                CreateDirectory(directory, true);
            }

            System.IO.File.Copy(path, destinationPath, true);
        }

        /// <summary>
        /// Example: "/Assets/Export/Localization/records.json" loses the leading slash, then the
        /// "Assets/" prefix, and becomes temporaryCachePath + "/Export/Localization/records.json".
        /// </summary>
        public static string ResolvePath(string path)
        {
            RemoveLeadingSlash(ref path);

            if (path.IndexOf("Assets/") == 0)
            {
                path = path.Replace("Assets/", string.Empty);
            }

            string dir = Application.temporaryCachePath + "/";
           
            // Path.Combine returns a rooted second argument unchanged, so a drive-rooted path such
            // as "C:/x" is not moved under the cache folder.
            path = System.IO.Path.Combine(dir, path);

            return path;
        }

        public static bool FileExists(string path)
        {
            return System.IO.File.Exists(ResolvePath(path));
        }

        public static bool FileExists(string path, bool skipPathResolve)
        {
            return System.IO.File.Exists(skipPathResolve ? path : ResolvePath(path));
        }

        public static bool DirectoryExists(string path)
        {
            return System.IO.Directory.Exists(ResolvePath(path));
        }

        /// <summary>
        /// Private overload used for paths that are already resolved.
        /// </summary>
        private static bool DirectoryExists(string path, bool skipPathResolve)
        {
            return System.IO.Directory.Exists(skipPathResolve ? path : ResolvePath(path));
        }

        /// <summary>
        /// Reads the file at the given absolute/relative path and returns its contents. WARNING: The app will freeze until the file is loaded, so avoid calling this on large files.
        /// </summary>
        /// <returns>The file response.</returns>
        public static ReadResponse ReadFile(string path, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            // When the file is missing, the response has success false and empty data.
            bool fileExists = FileExists(path, true);

            string data = string.Empty;
            bool success = false;

            if (fileExists)
            {
                using (StreamReader streamReader = new StreamReader(path))
                {
                    // Errors while reading are swallowed, leaving success false and data empty.
                    try
                    {
                        data = streamReader.ReadToEnd();
                        success = true;
                    }
                    catch
                    {
                    }
                }
            }

            return new ReadResponse(success, fileExists, data);
            
        }

        /// <summary>
        /// Here success means the JSON was read and decoded into T. A missing file, a read failure
        /// or a decoding exception all return defaultValueIfFailed instead. Example: with no
        /// records file, LanguageRepository receives an empty dictionary.
        /// </summary>
        public static ReadJSONResponse<T> ReadJSONFileAndMake<T>(string path, T defaultValueIfFailed, bool skipPathResolve)
            where T : new()
        {
            ReadResponse response = ReadFile(path, skipPathResolve);

            var makeSuccess = false;
            var makeValue = default(T);

            if (response.success && response.fileExists)
            {
                try
                {
                    makeValue = JSON.Load(response.data).Make<T>();
                    makeSuccess = true;
                }
                catch
                {

                }
            }
           
            return new ReadJSONResponse<T>(makeSuccess, response.fileExists, response.data, makeSuccess ? makeValue : defaultValueIfFailed);
        }

        public static ReadJSONResponse<T> ReadJSONFileAndMake<T>(string path, bool skipPathResolve)
            where T : new()
        {
            // default(T) is null for reference types, so a failed read gives null makeData.
            return ReadJSONFileAndMake<T>(path, default(T), skipPathResolve);
        }

        /// <summary>
        /// Reads the file at the given absolute/relative path and returns its contents.WARNING: The app will freeze until the file is loaded, so avoid calling this on large files.
        /// </summary>
        /// <returns>The file response.</returns>
        public static ReadBytesResponse ReadBytes(string path)
        {
            return ReadBytes(path, false);
        }

        public static ReadBytesResponse ReadBytes(string path, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            bool fileExists = FileExists(path, true);

            bool success = false;
            // Stays null unless the read succeeds.
            byte[] bytes = null;

            if (fileExists)
            {
                try
                {
                    bytes = System.IO.File.ReadAllBytes(path);
                    success = true;
                }
                catch
                {
                }
            }

            return new ReadBytesResponse(success, fileExists, bytes);
        }

        /// <summary>
        /// Writes the given string to a file at the given absolute/relative path. Creates the folder if it doesn't already exist.
        /// </summary>
        public static bool WriteFile(string path, string data, bool enableIcloudBackup, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            // The parent folder is found by the same rule as in CopyFile.
            if (!string.IsNullOrEmpty(GetFileExtension(path)))
            {
                CreateDirectory(path, true);
            }
            else
            {
                var minIndexOf = path.LastIndexOf("/");
                var maxIndexOf = path.LastIndexOf("/");

                var directory = path.Substring(0, System.Math.Max(maxIndexOf, minIndexOf));

                CreateDirectory(directory, true);
            }

            bool success = false;
            // StreamWriter replaces any existing content. The return value is false when writing
            // throws.
            using(StreamWriter streamWriter = new StreamWriter(path))
            {
                try
                {
                    streamWriter.Write(data);
                    streamWriter.Flush();
                    streamWriter.Close();
                    success = true;
                }
                catch
                {

                }
            }

            return success;
        }

        /// <summary>
        /// Returns WriteFile's result. An exception from JSON.Dump is not caught here.
        /// </summary>
        public static bool WriteJSONFile(string path, object data, bool prettyPrint, bool hideNulls, bool enableIcloudBackup, bool skipPathResolve)
        {
            return WriteFile(path, JSON.Dump(data, EncoderOptions.PrettyPrint | EncoderOptions.HideNulls), enableIcloudBackup, skipPathResolve);
        }

        /// <summary>
        /// Overwrites any existing file and returns false when WriteAllBytes throws.
        /// </summary>
        public static bool WriteBytes(string path, byte[] bytes, bool enableIcloudBackup, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            if (!string.IsNullOrEmpty(GetFileExtension(path)))
            {
                CreateDirectory(path, true);
            }
            else
            {
                var minIndexOf = path.LastIndexOf("/");
                var maxIndexOf = path.LastIndexOf("/");

                var directory = path.Substring(0, System.Math.Max(maxIndexOf, minIndexOf));

                CreateDirectory(directory, true);
            }

            bool success = false;

            try
            {
                System.IO.File.WriteAllBytes(path, bytes);
                success = true;
            }
            catch
            {

            }

            return success;
        }

        /// <summary>
        /// Deletes the file at the given absolute/relative path. Returns whether or not the file existed and was actually deleted.
        /// </summary>
        public static bool DeleteFile(string path, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            if (FileExists(path, true))
            {
                System.IO.File.Delete(path);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes recursively, contents included, and returns true only when the folder existed.
        /// </summary>
        public static bool DeleteDirectory(string path, bool skipPathResolve)
        {
            if (!skipPathResolve)
            {
                path = ResolvePath(path);
            }

            if (DirectoryExists(path, true))
            {
                System.IO.Directory.Delete(path, true);
                return true;
            }

            return false;
        }
    }
    
	/// <summary>
	/// Result of a text read. fileExists separates a missing file from a failed read of an existing
	/// one, and all values are fixed at construction.
	/// </summary>
	public class ReadResponse
	{
		public bool success { get; private set; }
		public bool fileExists { get; private set; }
		public string data { get; private set; }

		public ReadResponse(bool succ, bool fExists, string dat)
		{
			success = succ;
			fileExists = fExists;
			data = dat;
		}

		public override string ToString()
		{
			return string.Format("\nsuccess: {0}\nfileExists: {1}\nfile data:\n{2}", success, fileExists, data);
		}
	}
	
	/// <summary>
	/// Here success reports the decode, and makeData holds either the decoded value or the caller's
	/// fallback.
	/// </summary>
	public class ReadJSONResponse<T> : ReadResponse
	{
		public T makeData { get; private set; }

		public ReadJSONResponse(bool succ, bool fExists, string dat, T make) : base(succ, fExists, dat)
		{
			makeData = make;
		}

		public override string ToString()
		{
			// Prints "null" when makeData is null, so ToString does not throw.
			return base.ToString() + string.Format("\nmakeData:\n{0}", makeData != null ? makeData.ToString() : "null");
		}
	}
}
