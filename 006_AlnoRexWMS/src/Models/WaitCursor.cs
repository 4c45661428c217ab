/*
 * Shows the wait cursor for the span of a using block: the constructor saves Mouse.OverrideCursor
 * and sets Cursors.Wait, and Dispose restores the saved value.
 */
using System;
using System.Windows.Input;

namespace AlnoRexWMS.Models
{
    public class WaitCursor : IDisposable
    {
        private Cursor _previousCursor;

        public WaitCursor()
        {
            _previousCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previousCursor;
        }
    }
}
