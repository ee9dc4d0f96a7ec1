/*
 * Configures log4net once from weldavik.log4net in a configuration folder and hands out ILogger
 * wrappers by name. Init briefly hooks assembly resolution, so dependencies needed during
 * configuration are searched for under the application base directory and then under a sibling
 * External folder. Configuration fills the logFolder global property and rewrites database
 * appender connection strings to point into the log folder.
 */
using System;
using System.Reflection;
using System.IO;
using log4net.Appender;
using log4net.Repository.Hierarchy;

namespace weldavik.core.log
{
    public static class LogManager
    {
        public static void Init(string configurationsFolder, string logFolder)
        {
            // The resolver is attached only while configuration runs; if InitLog4Net throws, the
            // handler stays attached.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            InitLog4Net(configurationsFolder, logFolder);
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }

        /// <summary>
        /// Looks for Name.dll by the simple assembly name, first anywhere under the base directory
        /// and then under the External folder; null means resolution failed.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var currentDomain = sender as AppDomain;
            var baseDirectoryPath = currentDomain?.BaseDirectory;

            var assemblyName = new AssemblyName(args.Name).Name + ".dll";

            var assembly = TryToResolveInDirectory(baseDirectoryPath, assemblyName, recursive: true);
            if (assembly != null) return assembly;

            var baseDirectory = new DirectoryInfo(baseDirectoryPath);
            // For the base directory C:\App\bin, this searches C:\App\External.
            var externalDlls = Path.Combine(baseDirectory.Parent.FullName, "External");
            assembly = TryToResolveInDirectory(externalDlls, assemblyName, recursive: true);
            if (assembly != null) return assembly;

            return null;
        }

        /// <summary>
        /// Depth-first search: a file directly in the directory wins, then each subdirectory in
        /// enumeration order. An enumeration error, such as a missing folder, ends that branch with
        /// null.
        /// </summary>
        private static Assembly TryToResolveInDirectory(string directory, string assemblyName, bool recursive)
        {
            string assemblyFullPath = Path.Combine(directory, assemblyName);
            if (File.Exists(assemblyFullPath))
            {
                return Assembly.LoadFrom(assemblyFullPath);
            }

            try
            {
                if (recursive)
                {
                    foreach (var subDirectory in Directory.EnumerateDirectories(directory))
                    {
                        var assembly = TryToResolveInDirectory(subDirectory, assemblyName, recursive: true);
                        if (assembly != null) return assembly;
                    }
                }
            }
            catch (Exception)
            {
                //Do no thing we use try to resolve
            }

            return null;
        }

        /// <summary>
        /// Double-checked flag: the unlocked read skips the lock once the flag is set, and the
        /// locked read stops two threads from configuring at once. The flag stays false when the
        /// config file is missing, so a later call tries again.
        /// </summary>
        private static bool s_log4NetIsInitialized = false;
        private static readonly object s_log4NetInitializionLockObject = new object();
        private static void InitLog4Net(string configurationsFolder, string logFolder)
        {
            //for performance reason when the logger is invoked we need only to check
            //with out lock that the logger is initilized.
            if (s_log4NetIsInitialized)
                return;

            lock (s_log4NetInitializionLockObject)
            {
                //double cheeking that the Log4Net is not initialized
                if (s_log4NetIsInitialized)
                    return;

                // A logFolder set earlier is kept for %property{logFolder} in the config, while
                // the rewrite below uses this call's argument.
                if (log4net.GlobalContext.Properties["logFolder"] == null)
                    log4net.GlobalContext.Properties["logFolder"] = logFolder;

                FileInfo fileInfo = new FileInfo(Path.Combine(configurationsFolder, "weldavik.log4net"));
                if (!fileInfo.Exists)
                    return;

                // ConfigureAndWatch also keeps watching the file for edits.
                log4net.Config.XmlConfigurator.ConfigureAndWatch(fileInfo);

                var hierarchy = log4net.LogManager.GetRepository() as Hierarchy;

                if (hierarchy != null && hierarchy.Configured)
                {
                    //workaround only to fix the filenames to log db to be in logFolder that we know
                    foreach (log4net.Appender.IAppender appender in hierarchy.GetAppenders())
                    {
                        var adoNetAppender = appender as AdoNetAppender;
                        if (adoNetAppender != null)
                        {
                            // The literal %property{logFolder} token is swapped for the folder
                            // path, and ActivateOptions makes the appender use the changed string.
                            adoNetAppender.ConnectionString = adoNetAppender.ConnectionString.Replace("%property{logFolder}", logFolder);
                            adoNetAppender.ActivateOptions();
                        }
                    }
                }

                s_log4NetIsInitialized = true;
            }
        }

        public static ILogger GetLogger(System.Type type)
        {
            return GetLogger(type.ToString());
        }

        public static ILogger GetLogger(string name)
        {
            // Double colons become dots, so A::B::C gives logger A.B.C within log4net's dot-based
            // hierarchy.
            return new Logger(name.Replace("::", "."));
        }

    }

}
