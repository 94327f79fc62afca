// Stand-in for the maker's framework (Lorvirix), written from the callers in this project.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorvirix.UI.WinForms
{
    /// <summary>Implemented by popup contents that tell when they are done.</summary>
    public interface INotifyPopupClose
    {
        event EventHandler<PopupCloseEventArgs> Close;
    }

    /// <summary>How a popup content was closed (OK accepts the edit).</summary>
    public class PopupCloseEventArgs : EventArgs
    {
        public PopupCloseEventArgs(DialogResult result)
        {
            DialogResult = result;
        }

        public DialogResult DialogResult { get; }
    }

    /// <summary>
    /// A drop-down that hosts one control. When the content reports OK, the popup closes with
    /// <see cref="ToolStripDropDownCloseReason.ItemClicked"/> (the edit is taken); any other result
    /// closes it with <see cref="ToolStripDropDownCloseReason.CloseCalled"/>.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private Control content;
        private ToolStripControlHost host;
        private bool isTransparent;

        public Popup()
        {
            AutoSize = false;
            Padding = Padding.Empty;
            Margin = Padding.Empty;
        }

        /// <summary>The hosted control.</summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public Control Content
        {
            get { return content; }
            set
            {
                if (ReferenceEquals(content, value))
                {
                    return;
                }

                INotifyPopupClose notifier = content as INotifyPopupClose;
                if (notifier != null)
                {
                    notifier.Close -= OnContentClose;
                }
                if (host != null)
                {
                    Items.Remove(host);
                    host.Dispose();
                    host = null;
                }

                content = value;

                if (content != null)
                {
                    host = new ToolStripControlHost(content);
                    host.Margin = Padding.Empty;
                    host.Padding = Padding.Empty;
                    host.AutoSize = false;
                    host.Size = content.Size;
                    Items.Add(host);
                    UpdateSize();

                    notifier = content as INotifyPopupClose;
                    if (notifier != null)
                    {
                        notifier.Close += OnContentClose;
                    }
                }
            }
        }

        /// <summary>Whether the popup is drawn partly see-through.</summary>
        [DefaultValue(false)]
        public bool IsTransparent
        {
            get { return isTransparent; }
            set
            {
                isTransparent = value;
                Opacity = value ? 0.9 : 1.0;
            }
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            UpdateSize();
            base.OnOpening(e);
        }

        // A drop-down is kept on the screen it opens on; Mono's leaves that to the caller.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            Rectangle area = Screen.GetWorkingArea(new Point(x, y));
            x = Math.Max(area.Left, Math.Min(x, area.Right - width));
            y = Math.Max(area.Top, Math.Min(y, area.Bottom - height));
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            if (content != null)
            {
                content.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && content != null)
            {
                INotifyPopupClose notifier = content as INotifyPopupClose;
                if (notifier != null)
                {
                    notifier.Close -= OnContentClose;
                }
            }
            base.Dispose(disposing);
        }

        private void OnContentClose(object sender, PopupCloseEventArgs e)
        {
            Close(e.DialogResult == DialogResult.OK ? ToolStripDropDownCloseReason.ItemClicked : ToolStripDropDownCloseReason.CloseCalled);
        }

        private void UpdateSize()
        {
            if (content == null)
            {
                return;
            }
            Size size = content.Size;
            if (content.MinimumSize.Width > size.Width || content.MinimumSize.Height > size.Height)
            {
                size = new Size(Math.Max(size.Width, content.MinimumSize.Width), Math.Max(size.Height, content.MinimumSize.Height));
            }
            host.Size = size;
            // Mono's host may have centred a content that grew with its font scaling; it starts at the host's corner.
            content.Location = Point.Empty;
            Size = new Size(size.Width + Padding.Horizontal, size.Height + Padding.Vertical);
        }
    }
}
