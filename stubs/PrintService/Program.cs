// Stand-in for the report web service (Service.asmx) that the service engine hands scheduled reports
// to, to be printed or exported to PDF and mailed: a server that renders reports and drives printers,
// which can't be had here. It takes the SOAP PrintReports calls at
// http://127.0.0.1:<port>/PhoenixSqlWebservice/Service.asmx, records each as one line of JSON (the
// call's fourteen values, in order) in the record file, and answers that it is done.
// Usage: PrintService <record file> [port]   (the port defaults to 8082).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace PrintService
{
    static class Program
    {
        static void Main(string[] args)
        {
            string record = args[0];
            int port = args.Length > 1 ? int.Parse(args[1]) : 8082;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/PhoenixSqlWebservice/");
            listener.Start();
            Console.WriteLine("Report web service stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply;
                try
                {
                    XElement call = XDocument.Load(context.Request.InputStream).Descendants().First(e => e.Name.LocalName == "PrintReports");
                    File.AppendAllText(record, JsonSerializer.Serialize(call.Elements().Select(e => e.Value)) + "\n");
                    reply = "<PrintReportsResponse xmlns=\"http://tempuri.org/\" />";
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    reply = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + WebUtility.HtmlEncode(ex.Message) + "</faultstring></soap:Fault>";
                }
                byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + reply + "</soap:Body></soap:Envelope>");
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
