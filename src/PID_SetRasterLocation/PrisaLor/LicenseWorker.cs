namespace PID_SetRasterLocation.PrisaLor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PID_SetRasterLocation.Resources;
    using PID_SetRasterLocation.ToolMain;

    /// <summary>
    /// A small window that runs the licence check and then the update check once AutoCAD's
    /// window messages run, and clears mInitialize._LizenzInProgress when both are done.
    /// </summary>
    public class LicenseWorker : Form
    {
        private readonly object _InfoCenterManager;

        public LicenseWorker(object _ICM)
        {
            _InfoCenterManager = _ICM;
            Text = mInitialize._ToolName;
            ClientSize = new Size(360, 50);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Res.LicenseInProgress, TextAlign = ContentAlignment.MiddleCenter });
            Shown += (s, e) => BeginInvoke(new Action(Work));
        }

        private void Work()
        {
            try
            {
                acMain.acMain.DoLicenseHandling();
                acMain.acMain.ShowUpdateInfo(_InfoCenterManager);
            }
            finally
            {
                mInitialize._LizenzInProgress = false;
                Close();
            }
        }
    }
}
