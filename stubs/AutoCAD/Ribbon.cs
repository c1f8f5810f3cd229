// Stand-in for AutoCAD's ribbon, Autodesk.Windows (AutoCAD is a host these machines lack; its
// ribbon is WPF, which does not run here): plain classes. A button is clicked by calling its
// CommandHandler's Execute with the button, as AutoCAD's ribbon does.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
        public ICommand CommandHandler { get; set; }
        public Image Image { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
    }
}
