// Hosts PSQLWCFService.Service1 where no web server can serve Service1.svc (Mono's xsp4 does not start
// here): a ServiceHost with BasicHttpBinding at the address given, or http://127.0.0.1:8081/PSQLWCFService/Service1.svc.
using System;
using System.ServiceModel;
using System.Threading;
using PSQLWCFService;

class Program
{
    static void Main(string[] args)
    {
        Uri address = new Uri(args.Length > 0 ? args[0] : "http://127.0.0.1:8081/PSQLWCFService/Service1.svc");
        ServiceHost host = new ServiceHost(typeof(Service1), address);
        host.AddServiceEndpoint(typeof(IService1), new BasicHttpBinding { MaxReceivedMessageSize = 16 * 1024 * 1024 }, "");
        host.Open();
        Console.WriteLine("Service1 at " + address);
        Thread.Sleep(Timeout.Infinite);
    }
}
