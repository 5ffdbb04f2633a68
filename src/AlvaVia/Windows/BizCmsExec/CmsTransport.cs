/*
 * Uploads local files to an FTP server in binary mode, creating missing remote folders first. The
 * constructor connects directly (no proxy) in passive mode and logs in once, and upLoad and
 * CreateDir share the resulting client. Connection and upload errors are shown in a message box
 * instead of being thrown.
 */
using System;
using XXXX.Net;
using System.Windows.Forms;

namespace AlvaVia.Windows.BizCmsExec
{
    public class CmsTransport
    {
        FtpClient ftp;

        public CmsTransport(string ftpServer, string ftpPort, string ftpUser, string ftpPass)
        {
            try
            {
                XXXX.Net.Proxy p = new XXXX.Net.Proxy(XXXX.Net.ProxyType.None);
                p.TargetHost = ftpServer;
                // The port string must parse to a number from 0 to 65535, otherwise ushort.Parse
                // throws and the error is shown by the catch below.
                p.TargetPort = ushort.Parse(ftpPort);
                ftp = new FtpClient(p, XXXX.Net.FtpConnectMode.PASV, ftpUser, ftpPass);
                ftp.Login();
            }
            catch (Exception error)
            {
                MessageBox.Show("Ftp 服务出错！ \n原因：" + error.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// FTP上传
        /// </summary>
        /// <param name="localpath"></param>
        /// <param name="serverpath"></param>
        public void upLoad(string localpath, string serverpath)
        {
            try
            {
                // Builds the folders of serverpath before Put, so the target folder exists for the
                // transfer.
                CreateDir(serverpath);
                ftp.Put(localpath, serverpath, FtpTransferType.Binary);
            }
            catch (Exception al)
            {

                MessageBox.Show(al.Message, "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// 递归创建遇到的文件夹不存在
        /// </summary>
        /// <param name="path"></param>
        public void CreateDir(string path)
        {
            string[] folders = path.Split('/');
            string temppath = string.Empty;
            // Index 0 is skipped because a path starting with '/' splits into an empty first
            // element, and the last element is the file name; for "/a/b/f.txt" the loop checks
            // "/a", then "/a/b".
            for (int i = 1; i < folders.Length - 1; i++)
            {
                temppath += "/";
                if (!string.IsNullOrEmpty(temppath))
                {
                    try
                    {
                        // A throwing Dir is taken to mean the folder is absent, so Mkdir creates
                        // it.
                        ftp.Dir(temppath + folders[i]);
                    }
                    catch (Exception)
                    {
                        ftp.Mkdir(temppath + folders[i]);

                    }
                    temppath += folders[i];
                }

            }

        }

       
    }
}
