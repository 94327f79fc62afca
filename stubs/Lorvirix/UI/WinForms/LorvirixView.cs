// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Base form of the application's windows.</summary>
    public class LorvirixView : Form
    {
    }
}
