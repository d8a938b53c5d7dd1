/*
 * Builds a small, centered tool window whose only content is a centered "Loading..." text; it has
 * no logic, so the code that shows it must also close it.
 */
using System.Windows;
using System.Windows.Controls;

namespace PhoenixSQL
{
    /// <summary>The window shown while the template is prepared.</summary>
    public class Loading : Window
    {
        public Loading()
        {
            Title = "PhoenixSQL";
            Width = 240;
            Height = 90;
            WindowStyle = WindowStyle.ToolWindow;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new TextBlock { Text = "Loading...", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        }
    }
}
