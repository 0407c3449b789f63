// Stand-in of the news query service (api.npr.org) and the podcast server (www.npr.org), which
// cannot be reached here. Clients reach it through the standard proxy setting, so each request
// arrives in absolute form ("GET http://api.npr.org/query?id=2&apiKey=... HTTP/1.1"). It answers
// from the files under data/ by host, path and id:
//   api.npr.org/query?id=ID            -> data/api.npr.org/query/ID.xml
//   www.npr.org/rss/podcast.php?id=ID  -> data/www.npr.org/rss/podcast.php/ID.xml
//   api.npr.org/m3u/NAME.m3u           -> data/api.npr.org/m3u/NAME.m3u
// and with 404 to anything it does not hold. It checks no API key.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace NprServer
{
    public class NprServerStandIn
    {
        private readonly TcpListener m_Listener;
        private readonly string m_DataFolder;

        private NprServerStandIn(int port, string dataFolder)
        {
            m_DataFolder = Path.GetFullPath(dataFolder);
            m_Listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0 takes a free one) and serves until Stop.
        /// </summary>
        public static NprServerStandIn Start(int port)
        {
            var server = new NprServerStandIn(port, Path.Combine(AppContext.BaseDirectory, "data"));
            server.m_Listener.Start();
            new Thread(server.AcceptLoop) { IsBackground = true }.Start();
            return server;
        }

        public int Port
        {
            get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
        }

        public void Stop()
        {
            m_Listener.Stop();
        }

        public static void Main(string[] args)
        {
            var server = Start(args.Length > 0 ? int.Parse(args[0]) : 8642);
            Console.WriteLine("Serving on 127.0.0.1:{0}; point http_proxy at it.", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    Task.Run(() => Serve(client));
                }
            }
            catch (SocketException)
            {
                // Stop closes the listener, which ends the loop.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();

                // The headers are read only to take the whole request off the socket.
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }

                string[] parts = requestLine == null ? new string[0] : requestLine.Split(' ');
                string file = parts.Length == 3 ? FindFile(parts[1]) : null;

                byte[] body;
                string status;
                string contentType;

                if (file == null)
                {
                    status = "404 Not Found";
                    contentType = "text/plain";
                    body = Encoding.UTF8.GetBytes("Not found.");
                }
                else
                {
                    status = "200 OK";
                    contentType = file.EndsWith(".m3u") ? "audio/x-mpegurl" : "text/xml; charset=utf-8";
                    body = File.ReadAllBytes(file);
                }

                string head = string.Format(
                    "HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    status, contentType, body.Length);
                byte[] headBytes = Encoding.ASCII.GetBytes(head);

                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The data file for an absolute-form target, or null when there is none.
        /// </summary>
        private string FindFile(string target)
        {
            Uri uri;

            if (!Uri.TryCreate(target, UriKind.Absolute, out uri))
            {
                return null;
            }

            string path = Path.Combine(m_DataFolder, uri.Host, uri.AbsolutePath.TrimStart('/'));
            string id = HttpUtility.ParseQueryString(uri.Query)["id"];

            if (id != null)
            {
                path = Path.Combine(path, id + ".xml");
            }

            path = Path.GetFullPath(path);

            if (!path.StartsWith(m_DataFolder + Path.DirectorySeparatorChar) || !File.Exists(path))
            {
                return null;
            }

            return path;
        }
    }
}
