using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.Windows;

namespace AcObjectExtensions
{
    /// <summary>
    /// Adds command buttons to the AutoCAD ribbon.
    /// </summary>
    public static class _Ribbon
    {
        /// <summary>
        /// Adds a button that runs _Command to the panel _Panel of the tab _Tab, creating tab and
        /// panel when missing; a button of the same assembly and name is not added twice. Throws
        /// while the ribbon does not exist yet.
        /// </summary>
        public static void dtAddRibbonButton(Assembly _Assembly, string _Tab, string _Panel, string _Name, string _Command, string _Description, byte[] _Image)
        {
            RibbonControl ribbon = ComponentManager.Ribbon;
            if (ribbon == null)
                throw new InvalidOperationException("The ribbon does not exist yet.");

            RibbonTab tab = ribbon.Tabs.FirstOrDefault(t => t.Id == _Tab);
            if (tab == null)
            {
                tab = new RibbonTab { Id = _Tab, Title = _Tab };
                ribbon.Tabs.Add(tab);
            }

            RibbonPanel panel = tab.Panels.FirstOrDefault(p => p.Source.Title == _Panel);
            if (panel == null)
            {
                panel = new RibbonPanel { Source = new RibbonPanelSource { Title = _Panel } };
                tab.Panels.Add(panel);
            }

            string id = _Assembly.GetName().Name + "." + _Name;
            if (panel.Source.Items.Any(i => i.Id == id))
                return;

            RibbonButton button = new RibbonButton
            {
                Id = id,
                Text = _Name,
                Description = _Description,
                CommandParameter = _Command,
                CommandHandler = new CommandHandler(),
                ShowText = true,
                ShowImage = _Image != null
            };
            if (_Image != null)
                button.Image = Image.FromStream(new MemoryStream(_Image));
            panel.Source.Items.Add(button);
        }

        /// <summary>
        /// Sends the button's command to the active document's command line, as if typed.
        /// </summary>
        private class CommandHandler : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                RibbonButton button = parameter as RibbonButton;
                if (button != null && Application.DocumentManager.MdiActiveDocument != null)
                    Application.DocumentManager.MdiActiveDocument.SendStringToExecute(button.CommandParameter + " ", true, false, true);
            }
        }
    }
}
