using System;
using System.IO;
using System.Reflection;
using BradaVio.Interfaces.Troubleshooter;

namespace BradaVio.ScannerApp
{
    /// <summary>
    /// Finds the troubleshooter plug-in: the first library on the search paths that holds an
    /// ITroubleshooterWindow.
    /// </summary>
    internal class TroubleshooterLoader
    {
        /// <summary>
        /// Tries the paths in order. Each is relative to the current directory, may use '\' and may
        /// end in a wildcard (e.g. @".\TSCT\*.dll"). Every existing file is loaded (files that do
        /// not load are skipped); the first public, non-abstract ITroubleshooterWindow type with a
        /// parameterless constructor is created.
        /// </summary>
        /// <returns>The troubleshooter window, or null when none is found.</returns>
        public ITroubleshooterWindow FindAndLoadTroubleshooterLibrary(params string[] searchPaths)
        {
            foreach (string searchPath in searchPaths)
            {
                string path = Path.GetFullPath(searchPath.Replace('\\', Path.DirectorySeparatorChar));
                string folder = Path.GetDirectoryName(path);
                if (!Directory.Exists(folder))
                {
                    continue;
                }

                string[] files = Directory.GetFiles(folder, Path.GetFileName(path));
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    Type windowType = FindWindowType(file);
                    if (windowType != null)
                    {
                        return (ITroubleshooterWindow)Activator.CreateInstance(windowType);
                    }
                }
            }

            return null;
        }

        private static Type FindWindowType(string file)
        {
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(file).GetExportedTypes();
            }
            catch (Exception)
            {
                // Not a .NET library, or one whose references cannot be found.
                return null;
            }

            foreach (Type type in types)
            {
                if (typeof(ITroubleshooterWindow).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
