using System.Windows;

namespace PSQLCardImport
{
    public partial class App : Application
    {
    }
}
