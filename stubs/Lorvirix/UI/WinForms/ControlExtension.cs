// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Lorvirix.Globalization;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Extensions for Windows Forms controls.</summary>
    public static class ControlExtension
    {
        private static readonly ConditionalWeakTable<object, TextKeys> keys = new ConditionalWeakTable<object, TextKeys>();

        /// <summary>Turns double buffering of a control on or off (the property is protected).</summary>
        public static void SetDoubleBuffered(this Control control, bool value)
        {
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control));
            }
            PropertyInfo property = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            property.SetValue(control, value, null);
        }

        /// <summary>
        /// Translates the texts of a control and of all controls and tool strip items below it. The
        /// first text seen is kept as the key, so the tree can be translated again whenever the
        /// culture changes; a text the code has set since then becomes the new key.
        /// </summary>
        public static void Localize(this Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control));
            }

            if (IsTranslatable(control))
            {
                string text = keys.GetValue(control, o => new TextKeys()).Text.Translate(control.Text);
                if (text != control.Text)
                {
                    control.Text = text;
                }
            }

            ToolStrip toolStrip = control as ToolStrip;
            if (toolStrip != null)
            {
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    Localize(item);
                }
            }

            foreach (Control child in control.Controls)
            {
                Localize(child);
            }
        }

        private static void Localize(ToolStripItem item)
        {
            TextKeys itemKeys = keys.GetValue(item, o => new TextKeys());
            if (!(item is ToolStripControlHost))
            {
                item.Text = itemKeys.Text.Translate(item.Text);
            }
            item.ToolTipText = itemKeys.ToolTip.Translate(item.ToolTipText);

            ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
            if (dropDownItem != null && dropDownItem.HasDropDownItems)
            {
                foreach (ToolStripItem child in dropDownItem.DropDownItems)
                {
                    Localize(child);
                }
            }
        }

        /// <summary>Texts that are data rather than captions are left alone.</summary>
        private static bool IsTranslatable(Control control)
        {
            return !(control is TextBoxBase) && !(control is ListControl) && !(control is UpDownBase)
                && !(control is DataGridView);
        }

        private sealed class TextKeys
        {
            public readonly TextKey Text = new TextKey();
            public readonly TextKey ToolTip = new TextKey();
        }

        private sealed class TextKey
        {
            private string key;
            private string translation;

            public string Translate(string text)
            {
                if (string.IsNullOrEmpty(text))
                {
                    return text;
                }
                if (key == null || text != translation)
                {
                    key = text;
                }
                translation = LocalizationManager.Localize(key);
                return translation;
            }
        }
    }
}
