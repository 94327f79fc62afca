// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Base form of the application's windows.</summary>
    public class LorvirixView : Form
    {
        private static readonly PropertyInfo ChangingText = typeof(UpDownBase).GetProperty("ChangingText", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Mono lays a tool strip text box out at its text box's preferred width (none), not at the
        /// width it was given; the given width is kept as the least one before the strip's layout.
        /// Mono's up-down box takes the first text typed after code set its value to the text it
        /// already showed for a change made by code, and drops it; a key typed into the box ends
        /// that mark (LorvirixNumericUpDown ends it itself).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            MakeUpForMono(e.Control);
        }

        private static void MakeUpForMono(Control control)
        {
            if (control is NumericUpDown)
            {
                control.KeyDown += (sender, e) => ChangingText.SetValue(sender, false, null);
            }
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
                MakeUpForMono(child);
            }
        }
    }
}
