/*
 * Shows a progress form that lists processing steps with status icons and counts the total,
 * finished and failed steps in its status strip. It also offers an optional secondary progress
 * bar. Callers add every step with AddItem first and then call PerformStep once per step in the
 * same order. _CurrentIndex walks the step dictionary from key 0, marking the current entry done
 * or failed and the next one as in work. InitProgress, PerformProgressStep and CloseProgress reuse
 * the same bar for sub-steps of the current entry, and Finish re-enables the control box. Most
 * updates force a repaint and then sleep 10 ms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AcObjectExtensions.StatusDialog
{
    public class StatusWindow : Form
    {
        /// <summary>
        /// Number of steps added so far; it sets prg.Maximum and the first status label.
        /// </summary>
        private int _Gesamt;
        private int _Finished;
        private int _FinishedWithFehler;
        /// <summary>
        /// Key of the step in work; it starts at 0 and only advances in PerformStep, and only when
        /// the next key exists.
        /// </summary>
        private int _CurrentIndex;
        /// <summary>
        /// Keys are the item count at insertion, so they run 0, 1, 2 and match the number shown in
        /// the item's second column.
        /// </summary>
        private Dictionary<int, ListViewItem> _Items;

        private IContainer components;
        private ListView lvw;
        private ColumnHeader columnHeader1;
        private ImageList smallIcons;
        private Panel pnl_Header;
        private Label lbl_Tool;
        private Panel pnl_Steps;
        private Panel pnl_progress;
        private ProgressBar prg;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel Status_Gesamt;
        private ToolStripStatusLabel Status_Finished;
        private ToolStripStatusLabel Status_FinishedError;

        /// <summary>
        /// Empty or whitespace-only titles keep the designer defaults, and the status labels start
        /// at 0 instead of their designer captions. Trim throws on a null argument.
        /// </summary>
        public StatusWindow(string _DialogTitle, string _Title, string _TabTitle)
        {
            InitializeComponent();
            Status_Gesamt.Text = "0";
            Status_Finished.Text = "0";
            Status_FinishedError.Text = "0";
            Height = 200;
            Width = 200;
            _Items = new Dictionary<int, ListViewItem>();

            if (_DialogTitle.Trim() != "")
                Text = _DialogTitle;
            if (_Title.Trim() != "")
                lbl_Tool.Text = _Title;
            if (_TabTitle.Trim() != "")
                lvw.Columns[0].Text = _TabTitle;

            TopMost = false;
        }

        /// <summary>
        /// Unlike the other constructor, this one leaves the status labels at their designer
        /// captions, keeps the designer width and keeps the window on top.
        /// </summary>
        public StatusWindow(string _Title)
        {
            InitializeComponent();
            Height = 200;
            _Items = new Dictionary<int, ListViewItem>();
            lbl_Tool.Text = _Title;
            TopMost = true;
        }

        public void AddItem(string _Item)
        {
            AddItem(_Item, 0);
        }

        /// <summary>
        /// _Max is kept in the item's Tag, where the two-argument SetStatus reads it back.
        /// </summary>
        public void AddItem(string _Item, int _Max)
        {
            _Gesamt++;
            prg.Maximum = _Gesamt;
            Status_Gesamt.Text = _Gesamt.ToString();

            ListViewItem item = new ListViewItem(_Item, "wait");
            item.Tag = _Max;
            item.SubItems.Add(_Items.Count.ToString());
            _Items.Add(_Items.Count, item);
            lvw.Items.Add(item);

            // The height is set to the space from the window's top to 50 pixels above the screen
            // bottom. For example, with the window at Y 100 on a 1080-pixel screen, maxHeight is
            // 930.
            Rectangle firstItemBounds = lvw.Items[0].Bounds;
            int maxHeight = Screen.PrimaryScreen.Bounds.Height - Location.Y - 50;
            Height = maxHeight;

            ScrollBars scrollBars = GetVisibleScrollbars(lvw);
            while ((scrollBars == ScrollBars.Both || scrollBars == ScrollBars.Vertical) && maxHeight > Height)
            {
                Height += firstItemBounds.Height * 2;
                scrollBars = GetVisibleScrollbars(lvw);
            }

            scrollBars = GetVisibleScrollbars(lvw);
            // If a vertical scrollbar still shows, List view lays the items out in columns, which
            // turns the overflow into horizontal scrolling.
            if (scrollBars == ScrollBars.Both || scrollBars == ScrollBars.Vertical)
                lvw.View = View.List;

            scrollBars = GetVisibleScrollbars(lvw);
            // Width then grows by one item width plus one pixel per round while a horizontal
            // scrollbar remains, with maxHeight used as the width limit.
            while ((scrollBars == ScrollBars.Both || scrollBars == ScrollBars.Horizontal) && maxHeight > Width)
            {
                Width += firstItemBounds.Width + 1;
                scrollBars = GetVisibleScrollbars(lvw);
            }
        }

        public void SetStatus(int _Index, int _Status)
        {
            if (_Items.ContainsKey(_Index))
                SetStatus(_Index, _Status, (int)_Items[_Index].Tag);
        }

        /// <summary>
        /// Status -2 shows the error icon, -1 the done icon, and any other value the work icon.
        /// Unknown indices are ignored. The list is scrolled so the changed item is at its top.
        /// </summary>
        public void SetStatus(int _Index, int _Status, int _Max)
        {
            if (!_Items.ContainsKey(_Index))
                return;

            ListViewItem item = _Items[_Index];
            switch (_Status)
            {
                case -2:
                    item.ImageKey = "error";
                    break;
                case -1:
                    item.ImageKey = "done";
                    break;
                default:
                    item.ImageKey = "work";
                    break;
            }

            lvw.TopItem = item;
            lvw.Update();
            lvw.PerformLayout();
        }

        /// <summary>
        /// Marks the current step as in work and turns prg into a sub-step bar from 0 to _Max.
        /// PerformStep later sets Maximum and Value back to the step counts.
        /// </summary>
        public void InitProgress(int _Max)
        {
            if (_Items.ContainsKey(_CurrentIndex))
                SetStatus(_CurrentIndex, 0);

            pnl_progress.Visible = true;
            prg.Maximum = _Max;
            prg.Value = 0;
            prg.Step = 1;
            Update();
            Thread.Sleep(10);
        }

        /// <summary>
        /// Advances the sub-step bar by the Step of 1 set in InitProgress; ProgressBar.PerformStep
        /// stops at Maximum instead of going past it.
        /// </summary>
        public void PerformProgressStep()
        {
            prg.PerformStep();
            prg.Update();
            prg.PerformLayout();
            Update();
            Thread.Sleep(10);
        }

        public void CloseProgress()
        {
            pnl_progress.Visible = false;
            Update();
            Thread.Sleep(10);
        }

        public void PerformStep()
        {
            PerformStep(false);
        }

        public void PerformStep(bool _EndWithError)
        {
            _Finished++;
            Status_Finished.Text = _Finished.ToString();
            // The bar counts steps again after a step bar of InitProgress; throws if more steps
            // are performed than items were added.
            prg.Maximum = _Gesamt;
            prg.Value = _Finished;

            if (_EndWithError)
            {
                _FinishedWithFehler++;
                Status_FinishedError.Text = _FinishedWithFehler.ToString();
            }

            // With keys 0 to 2 and _CurrentIndex at 2, the last step is marked but the index stays
            // at 2, so another call marks the same item again.
            int status = _EndWithError ? -2 : -1;
            if (_Items.ContainsKey(_CurrentIndex))
            {
                SetStatus(_CurrentIndex, status);
                if (_Items.ContainsKey(_CurrentIndex + 1))
                {
                    _CurrentIndex++;
                    SetStatus(_CurrentIndex, 0);
                }
                Update();
                Thread.Sleep(10);
            }
        }

        public void Finish()
        {
            ControlBox = true;
            Update();
        }

        /// <summary>
        /// Reads the style bits of the control's native window. Accessing Handle creates the handle
        /// if it does not exist yet.
        /// </summary>
        protected static ScrollBars GetVisibleScrollbars(Control ctl)
        {
            int style = Win32.GetWindowLong(ctl.Handle, Win32.GWL_STYLE);
            bool hasHorizontal = (style & Win32.WS_HSCROLL) != 0;
            bool hasVertical = (style & Win32.WS_VSCROLL) != 0;

            if (hasHorizontal)
                return hasVertical ? ScrollBars.Both : ScrollBars.Horizontal;

            return hasVertical ? ScrollBars.Vertical : ScrollBars.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StatusWindow));
            lvw = new ListView();
            columnHeader1 = new ColumnHeader();
            smallIcons = new ImageList(components);
            pnl_Header = new Panel();
            lbl_Tool = new Label();
            pnl_Steps = new Panel();
            pnl_progress = new Panel();
            prg = new ProgressBar();
            statusStrip1 = new StatusStrip();
            Status_Gesamt = new ToolStripStatusLabel();
            Status_Finished = new ToolStripStatusLabel();
            Status_FinishedError = new ToolStripStatusLabel();
            pnl_Header.SuspendLayout();
            pnl_Steps.SuspendLayout();
            pnl_progress.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            //
            // lvw
            //
            lvw.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
            lvw.Dock = DockStyle.Fill;
            lvw.Location = new Point(0, 0);
            lvw.Name = "lvw";
            lvw.Size = new Size(184, 179);
            lvw.SmallImageList = smallIcons;
            lvw.TabIndex = 0;
            lvw.UseCompatibleStateImageBehavior = false;
            lvw.UseWaitCursor = true;
            lvw.View = View.Details;
            //
            // columnHeader1
            //
            columnHeader1.Text = "Bearbeitung - Steps";
            columnHeader1.Width = 403;
            //
            // smallIcons
            //
            smallIcons.ImageStream = (ImageListStreamer)resources.GetObject("smallIcons.ImageStream");
            smallIcons.TransparentColor = Color.Transparent;
            smallIcons.Images.SetKeyName(0, "wait");
            smallIcons.Images.SetKeyName(1, "done");
            smallIcons.Images.SetKeyName(2, "error");
            smallIcons.Images.SetKeyName(3, "work");
            //
            // pnl_Header
            //
            pnl_Header.Controls.Add(lbl_Tool);
            pnl_Header.Dock = DockStyle.Top;
            pnl_Header.Location = new Point(0, 0);
            pnl_Header.Name = "pnl_Header";
            pnl_Header.Size = new Size(184, 32);
            pnl_Header.TabIndex = 1;
            pnl_Header.UseWaitCursor = true;
            //
            // lbl_Tool
            //
            lbl_Tool.AutoSize = true;
            lbl_Tool.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lbl_Tool.Location = new Point(7, 7);
            lbl_Tool.Name = "lbl_Tool";
            lbl_Tool.Size = new Size(196, 20);
            lbl_Tool.TabIndex = 0;
            lbl_Tool.Text = "CALVEREX-Schriftfeld-Tausch";
            lbl_Tool.UseWaitCursor = true;
            //
            // pnl_Steps
            //
            pnl_Steps.Controls.Add(lvw);
            pnl_Steps.Dock = DockStyle.Fill;
            pnl_Steps.Location = new Point(0, 32);
            pnl_Steps.Name = "pnl_Steps";
            pnl_Steps.Size = new Size(184, 179);
            pnl_Steps.TabIndex = 2;
            pnl_Steps.UseWaitCursor = true;
            //
            // pnl_progress
            //
            pnl_progress.Controls.Add(prg);
            pnl_progress.Dock = DockStyle.Bottom;
            pnl_progress.Location = new Point(0, 211);
            pnl_progress.Name = "pnl_progress";
            pnl_progress.Size = new Size(184, 18);
            pnl_progress.TabIndex = 3;
            pnl_progress.UseWaitCursor = true;
            //
            // prg
            //
            prg.Dock = DockStyle.Fill;
            prg.Location = new Point(0, 0);
            prg.Name = "prg";
            prg.Size = new Size(184, 18);
            prg.TabIndex = 0;
            prg.UseWaitCursor = true;
            //
            // statusStrip1
            //
            statusStrip1.Items.AddRange(new ToolStripItem[] { Status_Gesamt, Status_Finished, Status_FinishedError });
            statusStrip1.Location = new Point(0, 229);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(184, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            statusStrip1.UseWaitCursor = true;
            //
            // Status_Gesamt
            //
            Status_Gesamt.Name = "Status_Gesamt";
            Status_Gesamt.Size = new Size(53, 17);
            Status_Gesamt.Text = "GESAMT";
            //
            // Status_Finished
            //
            Status_Finished.Name = "Status_Finished";
            Status_Finished.Size = new Size(60, 17);
            Status_Finished.Text = "Bearbeitet";
            //
            // Status_FinishedError
            //
            Status_FinishedError.Name = "Status_FinishedError";
            Status_FinishedError.Size = new Size(57, 17);
            Status_FinishedError.Text = "MitFehler";
            //
            // StatusWindow
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(184, 251);
            ControlBox = false;
            Controls.Add(pnl_Steps);
            Controls.Add(pnl_progress);
            Controls.Add(statusStrip1);
            Controls.Add(pnl_Header);
            Name = "StatusWindow";
            StartPosition = FormStartPosition.Manual;
            Text = "Programm-Status";
            UseWaitCursor = true;
            pnl_Header.ResumeLayout(false);
            pnl_Header.PerformLayout();
            pnl_Steps.ResumeLayout(false);
            pnl_progress.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
