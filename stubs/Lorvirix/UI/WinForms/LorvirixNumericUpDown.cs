// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>
    /// A numeric up-down box that takes any value: one outside [Minimum, Maximum] is clamped to the
    /// nearest limit instead of being refused.
    /// </summary>
    public class LorvirixNumericUpDown : NumericUpDown
    {
        [Bindable(true)]
        public new decimal Value
        {
            get
            {
                // A typed text counts once read, as in .NET (Mono's box takes it only on validation).
                if (UserEdit)
                {
                    ValidateEditText();
                }
                return base.Value;
            }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        /// <summary>
        /// Mono measures an up-down box like an empty container, with no height, so an auto-sized
        /// one is drawn as a flat line; it is measured at its width and its text line's height.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return ProcessStarter.IsMono ? new Size(Width, PreferredHeight) : base.GetPreferredSize(proposedSize);
        }

        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            // Mono keeps its "text set by code" mark when the text did not change, and then takes
            // the user's next typing for its own; the mark is cleared once the text is set.
            ChangingText = false;
        }
    }
}
