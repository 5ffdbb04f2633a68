// Stand-in for the outside FTP client library (XXXX.Net): the calls the modules make, handed on to
// .NET's own FTP client (FtpWebRequest).
using System;
using System.IO;
using System.Net;

namespace XXXX.Net
{
    public enum ProxyType { None }
    public enum FtpConnectMode { PASV }
    public enum FtpTransferType { Binary }

    /// <summary>The server to reach (no proxy is supported).</summary>
    public class Proxy
    {
        public Proxy(ProxyType type) { }
        public string TargetHost { get; set; }
        public ushort TargetPort { get; set; }
    }

    public class FtpClient
    {
        private readonly Proxy _Proxy;
        private readonly NetworkCredential _Credential;

        public FtpClient(Proxy proxy, FtpConnectMode mode, string user, string password)
        {
            _Proxy = proxy;
            _Credential = new NetworkCredential(user, password);
        }

        private FtpWebRequest Request(string path, string method)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(string.Format("ftp://{0}:{1}{2}", _Proxy.TargetHost, _Proxy.TargetPort, path.StartsWith("/") ? path : "/" + path)));
            request.Method = method;
            request.Credentials = _Credential;
            request.KeepAlive = false;
            return request;
        }

        private static void Run(FtpWebRequest request)
        {
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                stream.CopyTo(Stream.Null);
            }
        }

        /// <summary>Checks the server and the login by listing the root folder.</summary>
        public void Login()
        {
            Run(Request("/", WebRequestMethods.Ftp.ListDirectory));
        }

        /// <summary>Lists a folder; throws when it does not exist.</summary>
        public void Dir(string path)
        {
            Run(Request(path, WebRequestMethods.Ftp.ListDirectoryDetails));
        }

        public void Mkdir(string path)
        {
            Run(Request(path, WebRequestMethods.Ftp.MakeDirectory));
        }

        /// <summary>Uploads the local file to the remote path, replacing it.</summary>
        public void Put(string localPath, string remotePath, FtpTransferType type)
        {
            FtpWebRequest request = Request(remotePath, WebRequestMethods.Ftp.UploadFile);
            byte[] data = File.ReadAllBytes(localPath);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            request.GetResponse().Close();
        }
    }
}
