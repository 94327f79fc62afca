// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Drawing;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Base form of the application's windows.</summary>
    public class LorvirixView : Form
    {
        /// <summary>
        /// Mono lays a tool strip text box out at its text box's preferred width (none), not at the
        /// width it was given; the given width is kept as the least one before the strip's layout.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            KeepTextBoxWidths(e.Control);
        }

        private static void KeepTextBoxWidths(Control control)
        {
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
            {
                foreach (ToolStripItem item in strip.Items)
                {
                    ToolStripTextBox box = item as ToolStripTextBox;
                    if (box != null)
                    {
                        box.Control.MinimumSize = new Size(box.Width, 0);
                    }
                }
            }
            foreach (Control child in control.Controls)
            {
                KeepTextBoxWidths(child);
            }
        }
    }
}
