/*
 * Loads the window's XAML, then binds the window to a new CardImportViewModel.
 */
using System.Windows;
using PhoenixSQL.ViewModel;

namespace PhoenixSQL.View
{
    public partial class CardImportView : Window
    {
        public CardImportView()
        {
            InitializeComponent();
            DataContext = new CardImportViewModel();
        }
    }
}
