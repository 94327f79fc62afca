// Stand-in for the maker's framework (Lorvirix): a wait cursor while work runs.
using System;
using System.Windows.Forms;

namespace Lorvirix
{
    /// <summary>
    /// Shows the wait cursor over a control's form until disposed.
    /// </summary>
    public sealed class BusyIndicator : IDisposable
    {
        private readonly Control control;
        private readonly bool wasWaitCursor;
        private bool isDisposed;

        private BusyIndicator(Control control)
        {
            this.control = control.FindForm() ?? control;
            this.wasWaitCursor = this.control.UseWaitCursor;
            this.control.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
        }

        public static IDisposable Start(Control control)
        {
            Guard.DenyNull(control, "control");
            return new BusyIndicator(control);
        }

        public void Dispose()
        {
            if (this.isDisposed)
                return;
            this.isDisposed = true;

            if (!this.control.IsDisposed)
                this.control.UseWaitCursor = this.wasWaitCursor;
            Cursor.Current = Cursors.Default;
        }
    }
}
