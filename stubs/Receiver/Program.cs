// Stand-in for the ERP's receiving server of the data exchange: an HTTP listener on this machine
// that reads a posted <ufinterface> document and answers with one <sendresult>.
//   Receiver.exe [prefix]   (default http://127.0.0.1:8089/ufida/, the Url of the stored UfidaConfig)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Receiver
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "http://127.0.0.1:8089/ufida/");
            Console.WriteLine("Listening; Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] answer = Encoding.UTF8.GetBytes(Answer(body));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>resultcode 1 with the records' ids when every record has an id and a head; -1 and the reason otherwise.</summary>
        public static string Answer(string document)
        {
            string fileName = "", ids = "", code = "1", description = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(document);
                XmlElement root = doc.DocumentElement;
                string rootTag = root.GetAttribute("roottag");
                fileName = root.GetAttribute("filename");
                XmlElement[] records = root.SelectNodes(rootTag).Cast<XmlElement>().ToArray();
                if (root.Name != "ufinterface" || rootTag == "" || records.Length == 0)
                    throw new FormatException("文件中没有单据记录");
                if (records.Any(r => r.GetAttribute("id") == "" || r[rootTag + "_head"] == null))
                    throw new FormatException("单据缺少id或表头");
                ids = string.Join(",", records.Select(r => r.GetAttribute("id")));
                description = "导入成功";
            }
            catch (Exception ex)
            {
                code = "-1";
                description = ex.Message;
            }
            return string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><ufinterface><sendresult><billpk>{0}</billpk><bdocid></bdocid><filename>{1}</filename>" +
                "<resultcode>{2}</resultcode><resultdescription>{3}</resultdescription><content></content></sendresult></ufinterface>",
                SecurityElement.Escape(ids), SecurityElement.Escape(fileName), code, SecurityElement.Escape(description));
        }
    }
}
