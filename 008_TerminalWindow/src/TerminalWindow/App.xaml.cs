using System.Windows;

namespace TerminalWindow;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App : Application
{
}
