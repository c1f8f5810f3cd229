using System;
using System.Threading;
using System.Windows.Forms;
using AcObjectExtensions.StatusDialog;

namespace StatusWindowExample
{
    /// <summary>
    /// Opens a StatusWindow and walks it through its steps: one finished, one with its own bar,
    /// one failed, one finished; then the window can be closed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            StatusWindow window = new StatusWindow("Programm-Status", "StatusWindow example", "Steps");
            window.Show();
            foreach (string step in new[] { "Read drawing properties", "Collect engineering items", "Write grid labels", "Save data cache" })
                window.AddItem(step);
            Pause();

            window.PerformStep();
            Pause();
            window.InitProgress(10);
            for (int i = 0; i < 10; i++)
            {
                window.PerformProgressStep();
                Pause(100);
            }
            window.CloseProgress();
            window.PerformStep();
            Pause();
            window.PerformStep(true);
            Pause();
            window.PerformStep();
            window.Finish();
            Application.Run(window);
        }

        private static void Pause(int milliseconds = 500)
        {
            Application.DoEvents();
            Thread.Sleep(milliseconds);
            Application.DoEvents();
        }
    }
}
