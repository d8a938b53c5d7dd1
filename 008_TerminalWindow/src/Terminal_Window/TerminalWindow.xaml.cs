using SYVELOREncryptDecrypt;
using PhoenixNextGen;
using PhoenixNextGen.CommonServices;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Forms = System.Windows.Forms;
using Input = System.Windows.Input;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;

namespace Terminal_Window
{
    public partial class TerminalWindow : Window
    {
       
    }
}
