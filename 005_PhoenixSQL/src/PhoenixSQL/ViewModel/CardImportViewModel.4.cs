using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using PhoenixSQL.View;
using PSQLCardImport.Dataprovider;
using PSQLCardImport.Exceptions;
using PSQLCardImport.Properties;
using PSQLCardImport.View;
using PSQLCardImport.ViewModel;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Media.Animation;

namespace PhoenixSQL.ViewModel
{
    internal partial class CardImportViewModel : INotifyPropertyChanged
    {


    }
}
