using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.ProcessPower.ProjectManager;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PID_SetRasterLocation.Tests
{
    /// <summary>Does the host's part for a test: a drawing and a P&amp;ID project from text, and the command line's output.</summary>
    internal sealed class Host : IDisposable
    {
        private readonly TextWriter _Console = Console.Out;
        private readonly StringWriter _Output = new StringWriter();

        public Host(string drawing, string dataCache)
        {
            DrawingFile = Path.GetTempFileName();
            DataCacheFile = Path.GetTempFileName();
            File.WriteAllText(DrawingFile, drawing);
            File.WriteAllText(DataCacheFile, dataCache);
            Application.DocumentManager.Open(DrawingFile);
            PlantProject.LoadProject(DataCacheFile);
            Console.SetOut(_Output);
        }

        public string DrawingFile { get; private set; }
        public string DataCacheFile { get; private set; }

        public string Output
        {
            get { return _Output.ToString(); }
        }

        /// <summary>Runs the window messages (and so Idle) until the condition holds.</summary>
        public static void RunMessagesUntil(Func<bool> condition)
        {
            // As in the host example: Mono's WCF client completes a call through the thread's
            // synchronization context, which on a window thread would wait for the call itself.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Stopwatch watch = Stopwatch.StartNew();
            using (System.Windows.Forms.ApplicationContext loop = new System.Windows.Forms.ApplicationContext())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (condition() || watch.Elapsed > TimeSpan.FromSeconds(30))
                        loop.ExitThread();
                };
                timer.Start();
                System.Windows.Forms.Application.Run(loop);
            }
            Assert.True(condition());
        }

        /// <summary>A window's control, by its field name.</summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Acts once on the last visible window of that type, also while a modal window runs.</summary>
        public static void WhenShown<T>(Action<T> act) where T : System.Windows.Forms.Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public void Dispose()
        {
            Console.SetOut(_Console);
        }
    }

    /// <summary>The licence service stand-in in a process of its own, as the README starts it; its log is its output.</summary>
    internal sealed class LicenceService : IDisposable
    {
        private readonly Process _Process;
        private readonly System.Text.StringBuilder _Log = new System.Text.StringBuilder();

        public LicenceService(string updateLocation)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(global::CyveLio.CyveLioServer).Assembly.Location + "\" " + updateLocation)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _Process = Process.Start(start);
            _Process.OutputDataReceived += (s, e) =>
            {
                lock (_Log)
                    _Log.AppendLine(e.Data);
            };
            _Process.BeginOutputReadLine();
            Host.RunMessagesUntil(() => Log.Contains("listening"));
        }

        public string Log
        {
            get
            {
                lock (_Log)
                    return _Log.ToString();
            }
        }

        public void Dispose()
        {
            _Process.Kill();
            _Process.WaitForExit();
        }
    }
}
