using System;
using System.IO;
using System.Net;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace ZalleDor
{
    class WebData
    {
        public static string GetWebDataString(string url, string EncodingType, bool ShowErrorMessageIfError, int MillisecondTimeoutInterval, bool UseTLS = false, string Useragent = "")
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                if (Useragent.Length > 0)
                    request.UserAgent = Useragent;
                request.Timeout = MillisecondTimeoutInterval;
                if (ApplicationPath.getWindowsVersion() > 6.0)
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(EncodingType)))
                {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(reader.ReadToEnd());
                reader.Close();
                response.Close();
                return stringBuilder.ToString();
                }
            }
            catch (Exception ex)
            {
                if (ShowErrorMessageIfError)
                {
                    MessageBox.Show("Error accessing " + url + ".\r\n\r\n" + ex.Message, "Error Retrieving Web Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return "";
            }
        }


        public static string DetermineWhenLastUpdated(string url, string EncodingType, bool ShowErrorMessageIfError, string Useragent = "")
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;
                if (Useragent.Length > 0)
                    request.UserAgent = Useragent;

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                response.Close();

                DateTime lastWebUpdate = response.LastModified;

                return lastWebUpdate.ToString();
            }
            catch (Exception ex)
            {
                if (ShowErrorMessageIfError)
                {
                    MessageBox.Show("Error accessing " + url + ".\r\n\r\n" + ex.Message, "Error Determining Last Web Page Update Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return "";
            }
        }

        public static byte[] GetWebDataBytes(string url, string EncodingType, bool ShowErrorMessageIfError)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

                request.Credentials = CredentialCache.DefaultCredentials;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(EncodingType)))
                {
                string s = reader.ReadToEnd();
                byte[] byteArray = Encoding.GetEncoding(EncodingType).GetBytes(s);
                reader.Close();
                response.Close();
                return byteArray;
                }
            }
            catch (Exception ex)
            {
                if (ShowErrorMessageIfError)
                {
                    MessageBox.Show("Error accessing " + url + ".\r\n\r\n" + ex.Message, "Error Retrieving Web Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return null;
            }
        }

        public static string PostWebData(string url, string postData, bool ShowErrorMessageIfError)
        {
            try
            {
                WebRequest req = WebRequest.Create(url);
                //Simulate a Post From a Form
                req.Method = "POST";

                //Convert to Stream
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(postData);

                //Specify Form URL-Encoded Content Type
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = bytes.Length;
                Stream os = req.GetRequestStream();
                os.Write(bytes, 0, bytes.Length);
                os.Close();
                using (WebResponse resp = req.GetResponse())
                using (Stream stream = resp.GetResponseStream())
                {

                //Read returned data and output it.
                StreamReader sr = new StreamReader(stream);
                string returnedData = sr.ReadToEnd();
                sr.Close();
                stream.Close();
                resp.Close();
                return returnedData;
                }
            }
            catch (Exception ex)
            {
                if (ShowErrorMessageIfError)
                {
                    MessageBox.Show("Error accessing " + url + ".\r\n\r\n" + ex.Message, "Error Posting Web Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return "";
            }
        }

        public static string PostWebData2(string URL, System.Collections.Specialized.NameValueCollection values)
        {
            try
            {
                using (var client = new WebClient())
                {
                    var response = client.UploadValues(URL, values);
                    var responseString = Encoding.Default.GetString(response);
                    return responseString;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error accessing " + URL + ".\r\n\r\n" + ex.Message, "Error Posting Web Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return "";
            }
        }

        public static Byte[] Post(string uri, System.Collections.Specialized.NameValueCollection pairs)
        {
            Byte[] response = null;

            try
            {
                using (WebClient client = new WebClient())
                {
                    response = client.UploadValues(uri, pairs);
                }

                return response;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error accessing " + uri + ".\r\n\r\n" + ex.Message, "Error Posting Web Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return response;
            }
        }

        public static void UploadFilesToRemoteUrl(string url, string[] files, System.Collections.Specialized.NameValueCollection nvc)
        {
            string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = true;
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            Stream memStream = new System.IO.MemoryStream();

            byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            string formdataTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";

            foreach (string key in nvc.Keys)
            {
                string formitem = string.Format(formdataTemplate, key, nvc[key]);
                byte[] formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                memStream.Write(formitembytes, 0, formitembytes.Length);
            }
            memStream.Write(boundarybytes, 0, boundarybytes.Length);

            string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            for (int i = 0; i < files.Length; i++)
            {
                string header = string.Format(headerTemplate, "uplTheFile", files[i]);
                byte[] headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
                memStream.Write(headerbytes, 0, headerbytes.Length);

                FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[1024];

                int bytesRead = 0;

                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memStream.Write(buffer, 0, bytesRead);
                }
                memStream.Write(boundarybytes, 0, boundarybytes.Length);
                fileStream.Close();
            }

            memStream.SetLength(memStream.Length - 2);
            byte[] trailerbytes = System.Text.Encoding.ASCII.GetBytes("--\r\n");
            memStream.Write(trailerbytes, 0, trailerbytes.Length);

            httpWebRequest.ContentLength = memStream.Length;

            Stream requestStream = httpWebRequest.GetRequestStream();

            memStream.Position = 0;
            byte[] tempBuffer = new byte[memStream.Length];
            memStream.Read(tempBuffer, 0, tempBuffer.Length);
            memStream.Close();
            requestStream.Write(tempBuffer, 0, tempBuffer.Length);
            requestStream.Close();

            WebResponse webResponse = httpWebRequest.GetResponse();

            Stream stream = webResponse.GetResponseStream();

            StreamReader streamReader = new StreamReader(stream);
            MessageBox.Show(streamReader.ReadToEnd());

            webResponse.Close();
            httpWebRequest = null;
            webResponse = null;
        }

        public static void GetHeaders(string url)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            Console.WriteLine("\r\nThe following headers were received in the response:");
            for (int i = 0; i < httpWebResponse.Headers.Count; i++)
                Console.WriteLine("\nHeader Name:{0}, Value :{1}", httpWebResponse.Headers.Keys[i],
                httpWebResponse.Headers[i]);
            httpWebResponse.Close();
        }
    }
}
