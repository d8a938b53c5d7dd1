using System;
using System.Windows.Input;

namespace PhoenixSQL
{
    /// <summary>Sets the application's cursor until disposed, then restores the one before it.</summary>
    public class StackedCursorOverride : IDisposable
    {
        private readonly Cursor previous;

        public StackedCursorOverride(Cursor cursor)
        {
            previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = previous;
        }
    }
}
