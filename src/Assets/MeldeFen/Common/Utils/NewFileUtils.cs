/*
 * Collects candidate folders where the app can keep persistent data, tests each by creating it if
 * needed and writing a throwaway file, and caches those that pass. Internal Android locations come
 * first, then external storage ones, then Unity's own persistentDataPath if not already present;
 * the first entry becomes persistentDataPath, which FileUtils_Blackies uses for its reads and
 * writes. GetBestPersistentFile reads the same relative file from every folder and returns the
 * copy scoring highest under a caller's value function, preferring the primary folder's copy on
 * ties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MeldeFen.Common.Utils;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.MeldeFen.Common.Utils
{
    /// <summary>
    /// File utilities with multiple persistent data paths
    /// </summary>
    [PublicAPI]
    public class NewFileUtils
    {
        /// <summary>
        /// Merged list, built on first access and never rebuilt, so storage that appears or
        /// disappears later is not picked up.
        /// </summary>
        private static string[] _persistentDataPaths;
        private static string[] _persistentDataPathsInternal;
        private static string[] _persistentDataPathsExternal;

        public static bool IsDirectoryWritable(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    return false;
                }

                // A random file name keeps the probe from overwriting an existing file in the
                // folder.
                var testFilePath = Path.Combine(path, Path.GetRandomFileName());
                
                // Creating and then deleting the file shows both write and delete rights; any
                // exception along the way, such as a missing permission, yields false.
                using(File.Create(testFilePath, 1))
                {
                    //Test file exists
                }
                
                File.Delete(testFilePath);

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string GetPersistentDataPath([NotNull] params string[] components)
        {
            try
            {
                // Builds an absolute path from the pieces, e.g. {"data","data",id,"files"} becomes
                // /data/data/id/files where the separator is '/'.
                var path = Path.DirectorySeparatorChar + string.Join("" + Path.DirectorySeparatorChar, components);
                return GetPersistentDataPath(path);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        private static string GetPersistentDataPath([NotNull] string path)
        {
            try
            {
                // Only the last level is ever created: a candidate whose parent folder is absent
                // is rejected, and a root path, whose parent is null, throws and ends in the catch
                // below with null.
                if (!Directory.GetParent(path).Exists)
                {
                    return null;
                }
                
                if (!Directory.Exists(path))
                {
                    Debug.Log("creating directory: " + path);
                    Directory.CreateDirectory(path);
                }

                // A folder that exists or was just created is still rejected when a probe file
                // can't be written there.
                if (!IsDirectoryWritable(path))
                {
                    Debug.LogWarning("persistent data path not writable: " + path);
                    return null;
                }

                return path;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        private static string[] persistentDataPathsInternal
        {
            get
            {
                // In the editor or outside play mode no Android probing runs and nothing is
                // cached; Unity's own path is returned on each call.
                if (Application.isEditor || !Application.isPlaying)
                {
                    return new[] {Application.persistentDataPath };
                }

                if (_persistentDataPathsInternal == null)
                {
                    var internal_persistent_data_paths = new List<string>();

                    // Candidates are tried in order and only those passing the existence and write
                    // checks are kept, so this order decides which folder becomes the primary one.
                    var applicationPersistentDataPath = GetPersistentDataPath(AndroidPersistentDataPathUtils.GetInternalDataPath());
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        internal_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    applicationPersistentDataPath = GetPersistentDataPath(new[] { "storage", "emulated", "0", "Android", "data", Application.identifier, "files" });
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        internal_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    applicationPersistentDataPath = GetPersistentDataPath(new[] { "data", "data", Application.identifier, "files" });
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        internal_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    _persistentDataPathsInternal = internal_persistent_data_paths.ToArray();
                }

                return _persistentDataPathsInternal;
            }
        }

        private static string[] persistentDataPathsExternal
        {
            get
            {
                if (Application.isEditor || !Application.isPlaying)
                {
                    return new[] { Application.persistentDataPath };
                }

                if (_persistentDataPathsExternal == null)
                {
                    var external_persistent_data_paths = new List<string>();

                    // Same scheme as the internal list but with SD card style locations; a device
                    // may yield several of these or none.
                    var applicationPersistentDataPath = GetPersistentDataPath(AndroidPersistentDataPathUtils.GetExternalDataPath());
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        external_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    applicationPersistentDataPath = GetPersistentDataPath(new[] { "storage", "sdcard0", "Android", "data", Application.identifier, "files" });
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        external_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    applicationPersistentDataPath = GetPersistentDataPath(new[] { "storage", "sdcard1", "Android", "data", Application.identifier, "files" });
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        external_persistent_data_paths.Add(applicationPersistentDataPath);
                    }

                    applicationPersistentDataPath = GetPersistentDataPath(new[] { "mnt", "sdcard", "Android", "data", Application.identifier, "files" });
                    if (!string.IsNullOrEmpty(applicationPersistentDataPath))
                    {
                        external_persistent_data_paths.Add(applicationPersistentDataPath);
                    }
                    
                    _persistentDataPathsExternal = external_persistent_data_paths.ToArray();
                }

                return _persistentDataPathsExternal;
            }
        }

        public static string[] persistentDataPaths
        {
            get
            {
                if (_persistentDataPaths == null)
                {
                    var allPaths = new List<string>();
                    // Internal folders precede external ones, so persistentDataPath picks an
                    // internal folder whenever one passed its checks.
                    allPaths.AddRange(persistentDataPathsInternal);
                    allPaths.AddRange(persistentDataPathsExternal);

                    // Unity's default folder is appended as a last fallback only when it is
                    // writable and not already listed.
                    if (!string.IsNullOrEmpty(Application.persistentDataPath) && 
                        IsDirectoryWritable(Application.persistentDataPath) && 
                        !allPaths.Contains(Application.persistentDataPath))
                    {
                        allPaths.Add(Application.persistentDataPath);
                    }
                    _persistentDataPaths = allPaths.ToArray();
                }
                return _persistentDataPaths;
            }
        }

        public static string persistentDataPath
        {
            // Null when no candidate passed, e.g. on a device with no writable folder at all.
            get { return persistentDataPaths.Length > 0 ? persistentDataPaths[0] : null; }
        }

        public static bool FileExists([NotNull] string path, string relativePath)
        {
            var directoryExists = Directory.Exists(path);
            
            // The file counts only if its folder also exists.
            var fileExists = File.Exists(Path.Combine(path, relativePath));
            
            return directoryExists && fileExists;
        }

        /// <summary>
        /// Finds the persistent file with the highest value.
        /// A custom value getter is applied before comparing the value. 
        /// This way, for example, the save with most progress can be picked. 
        /// </summary>
        public static T GetBestPersistentFile<T>([NotNull] string relativePath, [NotNull] Func<T, int> valueGetter) 
            where T : new()
        {
            // Distinct matters in the editor, where both lists hold the same folder: without it
            // the same file would be read twice and saves.Add would throw on the repeated key.
            var dataPaths = persistentDataPaths.Distinct().ToList();
            var saves = new Dictionary<string, T>();

            for (var i = 0; i < dataPaths.Count; i++)
            {
                var dataPath = dataPaths[i];

                if (FileExists(dataPath, relativePath))
                {
                    var file_path = dataPath + "/" + relativePath;
                    var value = default(T);

                    using (var reader = new StreamReader(file_path))
                    {
                        // Unparsable content comes back as default(T) here rather than as an
                        // exception.
                        value = FileUtils_Blackies.Deserialize<T>(reader.ReadToEnd());
                    }
                    
                    if (string.IsNullOrEmpty(dataPath))
                    {
                        continue;
                    }

                    saves.Add(dataPath, value);
                }
            }

            if (saves.IsEmpty())
            {
                return default(T);
            }

            // MaxBy picks the entry whose valueGetter result is largest across all folders.
            var maybeBest = saves.MaxBy(pair => valueGetter(pair.Value));

            T primary;
            // With no primary folder, or no file in it, the highest-scoring copy from elsewhere is
            // returned.
            if (persistentDataPath == null || !saves.TryGetValue(persistentDataPath, out primary))
            {
                return maybeBest.Value;
            }

            // The primary copy wins when it scores at least as high: with primary 7 and best 7 the
            // primary is returned, with primary 5 and best 7 the other copy is.
            return valueGetter(primary) >= valueGetter(maybeBest.Value) ? 
                primary : maybeBest.Value;
        }
    }
}
