namespace PID_SetRasterLocation.Lizenz
{
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// The tool vendor's contact: e-mail and web site, each opened on a click.
    /// </summary>
    public class ContactBanner : UserControl
    {
        public ContactBanner()
        {
            FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (string target in new[] { "mailto:contact@toolvendor.example", "http://www.toolvendor.example" })
            {
                LinkLabel link = new LinkLabel { Text = target.Replace("mailto:", ""), AutoSize = true };
                link.LinkClicked += (s, e) => Process.Start(target);
                links.Controls.Add(link);
            }
            Controls.Add(links);
        }
    }
}
