using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.ProcessPower.ProjectManager;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Host
{
    /// <summary>
    /// Example host: does AutoCAD's part for a plug-in and no more. It opens the drawing and the
    /// P&amp;ID project, loads the plug-in as NETLOAD does, calls Initialize, runs the window
    /// messages (and so Idle), runs the commands typed on standard input (or sent by a ribbon
    /// button) by global or localized name, and calls Terminate once the input has ended and no
    /// window is left open.
    /// Usage: Host.exe plug-in.dll drawing.txt datacache.txt
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: Host.exe plug-in.dll drawing.txt datacache.txt");
                return 2;
            }
            // Mono's WCF client completes a call through the thread's synchronization context, which
            // on this window thread would wait for the call itself: the window thread keeps none.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            AcadApplication.DocumentManager.Open(args[1]);
            PlantProject.LoadProject(args[2]);

            // As AutoCAD does, an assembly that a plug-in needs is also looked for beside the plug-in.
            string pluginFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = System.IO.Path.Combine(pluginFolder, new AssemblyName(e.Name).Name + ".dll");
                return System.IO.File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly plugin = Assembly.LoadFrom(args[0]);
            Dictionary<string, MethodInfo> commands = FindCommands(plugin);
            Type appType = plugin.GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !typeof(IExtensionApplication).IsAssignableFrom(t.BaseType));
            IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(appType);
            app.Initialize();

            ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
            bool inputEnded = false;
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    typed.Enqueue(line);
                inputEnded = true;
            }) { IsBackground = true }.Start();

            bool running = false;
            System.Windows.Forms.Timer commandLine = new System.Windows.Forms.Timer { Interval = 100 };
            commandLine.Tick += (s, e) =>
            {
                if (running)
                    return;
                Queue<string> sent = AcadApplication.DocumentManager.MdiActiveDocument.SentStrings;
                string input;
                if (sent.Count > 0)
                    input = sent.Dequeue();
                else if (!typed.TryDequeue(out input))
                {
                    if (inputEnded && Application.OpenForms.Count == 0)
                    {
                        commandLine.Stop();
                        app.Terminate();
                        Application.Exit();
                    }
                    return;
                }
                running = true;
                RunCommand(commands, input.Trim());
                running = false;
            };
            commandLine.Start();
            Application.Run();
            Console.WriteLine();
            // Ends the threads that the plug-in's service calls may have left, as AutoCAD's exit does.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>The plug-in's commands by global name and by the localized name from the command class's resources.</summary>
        private static Dictionary<string, MethodInfo> FindCommands(Assembly plugin)
        {
            Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (MethodInfo method in plugin.GetTypes().SelectMany(t => t.GetMethods()))
            {
                foreach (CommandMethodAttribute attribute in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                {
                    commands[attribute.GlobalName] = method;
                    string resource = plugin.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, method.DeclaringType.FullName + ".resources", StringComparison.OrdinalIgnoreCase));
                    if (attribute.LocalizedNameId != null && resource != null)
                        commands[new ResourceManager(resource.Substring(0, resource.Length - 10), plugin).GetString(attribute.LocalizedNameId)] = method;
                }
            }
            return commands;
        }

        private static void RunCommand(Dictionary<string, MethodInfo> commands, string name)
        {
            if (name == "")
                return;
            Console.Write("\nCommand: " + name);
            MethodInfo method;
            if (!commands.TryGetValue(name, out method))
            {
                Console.Write("\nUnknown command \"" + name.ToUpper() + "\".");
                return;
            }
            try
            {
                method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
            }
            catch (TargetInvocationException ex)
            {
                Console.Write("\n" + ex.InnerException);
            }
        }
    }
}
