using System;
using System.IO;
using Net = System.Net;
using System.Windows.Forms;

namespace ZalleDor
{
    class FTP
    {
        public static string FTPUploadFile(string FileToUpload, string FTPPath, string UploadedFileName, string UserName, string Password, bool ShowErrorMessage, bool UsePassive = true)
        {
            if (ApplicationPath.FileExists(FileToUpload))
            {
                FileInfo objFile = new FileInfo(FileToUpload);
                FileStream objStream = objFile.OpenRead();
                try
                {
                    Net.FtpWebRequest objFTPRequest;

                    //Create FTP Request.
                    objFTPRequest = (Net.FtpWebRequest)Net.WebRequest.Create(FTPPath + UploadedFileName);
                    objFTPRequest.Credentials = new Net.NetworkCredential(UserName, Password);
                    objFTPRequest.Method = Net.WebRequestMethods.Ftp.UploadFile;

                    //Set the Request's Keep Alive
                    objFTPRequest.KeepAlive = true;

                    //Set the request's data type for the file that was uploaded.
                    objFTPRequest.UseBinary = true;

                    objFTPRequest.UsePassive = UsePassive;

                    //Set the Content Length Of the FTP Request.
                    objFTPRequest.ContentLength = objFile.Length;

                    //Set the buffer size
                    int intBufferLength = 4097;
                    byte[] objBuffer = new byte[intBufferLength];

                    //Track the current read index in the file's stream
                    int intOffset = 0;

                    //Track the remaining bytes needed to be uploaded.
                    int intTotalBytes = (int)objFile.Length;

                    //Get the FTP Upload Stream
                    Stream objUploadStream = objFTPRequest.GetRequestStream();

                    //Read the file's stream until all bytes have been uploaded
                    while (intTotalBytes > 0)
                    {
                        intOffset = objStream.Read(objBuffer, 0, objBuffer.Length);
                        objUploadStream.Write(objBuffer, 0, intOffset);
                        intTotalBytes = intTotalBytes - intOffset;
                    }

                    //Close the streams
                    objStream.Close();
                    objUploadStream.Close();

                    //Clean Up
                    objStream.Dispose();
                    objUploadStream.Dispose();
                    objFile = null;

                    Application.DoEvents();

                    //Get the Result
                    Net.FtpWebResponse objFTPResponse = (Net.FtpWebResponse)objFTPRequest.GetResponse();
                    string foo = objFTPResponse.StatusDescription;
                    objFTPResponse.Close();
                    return foo;
                }
                catch (Exception ex)
                {
                    objStream.Close();
                    objStream.Dispose();

                    if (ShowErrorMessage)
                        MessageBox.Show(ex.Message, "Unable to FTP Upload", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return "Error";
                }
            }
            else
            {
                if (ShowErrorMessage)
                    MessageBox.Show("I can't find " + FileToUpload);
                return "Error: File to upload not found.";
            }
        }
    }
}
