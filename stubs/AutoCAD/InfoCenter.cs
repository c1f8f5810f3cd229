// Stand-in for AutoCAD's InfoCenter (AutoCAD is a host these machines lack): a balloon is a small
// window near the screen's corner; clicking it raises the item's ResultClicked and closes it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Internal.InfoCenter;

namespace Autodesk.Internal.InfoCenter
{
    public class ResultClickEventArgs : EventArgs
    {
    }

    public class ResultItem
    {
        public string Category { get; set; }
        public string Title { get; set; }
        public Uri Uri { get; set; }
        public string TooltipText { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsNew { get; set; }

        public event EventHandler<ResultClickEventArgs> ResultClicked;

        internal void OnResultClicked()
        {
            if (ResultClicked != null)
                ResultClicked(this, new ResultClickEventArgs());
        }
    }
}

namespace Autodesk.AutoCAD.AcInfoCenterConn
{
    public class InfoCenterManager
    {
        public PaletteManager PaletteManager { get; } = new PaletteManager();
    }

    public class PaletteManager
    {
        public void ShowBalloon(ResultItem item)
        {
            Form balloon = new Form
            {
                Text = item.Category,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(320, 90),
                TopMost = true,
                ShowInTaskbar = false
            };
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            balloon.Location = new Point(screen.Right - balloon.Width - 10, screen.Bottom - balloon.Height - 10);
            Label text = new Label
            {
                Dock = DockStyle.Fill,
                Text = item.Title + "\n" + item.TooltipText,
                Cursor = Cursors.Hand
            };
            text.Click += (s, e) =>
            {
                balloon.Close();
                item.OnResultClicked();
            };
            balloon.Controls.Add(text);
            balloon.Show();
        }
    }
}
