/*
 * Creates each directory along an FTP path, one level at a time, by sending a make-directory
 * request with the given credentials for every growing prefix of the path.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace Evrifen.Service.Utilities
{
    public static class FtpTools
    {
        public static void MakeFtpDir(string ftpAddress, string login, string password, string ftpProxy = null)
        {
            Uri fileAddress = new Uri(ftpAddress);
            string levelAddress = $@"ftp://{fileAddress.Authority}";
            foreach (var segment in fileAddress.Segments.Skip(1))
            {
                // A level whose request fails, such as one that already exists, is ignored, and
                // the loop goes on to the next level.
                try
                {
                    // A segment ends with "/", which is trimmed so that the next level is not
                    // joined with a doubled slash.
                    levelAddress = levelAddress + @"/" + segment.TrimEnd('/');
                    var reqFtp = (FtpWebRequest)WebRequest.Create(levelAddress);
                    reqFtp.Method = WebRequestMethods.Ftp.MakeDirectory;
                    reqFtp.UseBinary = true;
                    reqFtp.Credentials = new NetworkCredential(login, password);
                    var response = (FtpWebResponse)reqFtp.GetResponse();
                    response.GetResponseStream()?.Close();
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
