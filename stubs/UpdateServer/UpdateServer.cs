// Stand-in for the update server (the feeds at UpdateFeeds.Urls, the product feeds and the zips), which can't be had
// here. A small HTTP server bound to 127.0.0.1 that serves the files of a folder by host and path: a request for
// http://HOST/PATH gets FOLDER/HOST/PATH. The program reaches it through its proxy setting, so the host comes from
// the absolute-form target of a proxied request, else from the Host header.
// Usage: UpdateServer.exe FOLDER PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Quaribex.Update.Stubs
{
    public sealed class UpdateServer
    {
        #region Fields

        readonly string _Folder;
        readonly TcpListener _Listener;

        #endregion

        public UpdateServer(string folder, int port)
        {
            _Folder = Path.GetFullPath(folder);
            _Listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>
        /// The port listened on (a free one where 0 was given)
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)_Listener.LocalEndpoint).Port; }
        }

        static void Main(string[] args)
        {
            UpdateServer server = new UpdateServer(args[0], int.Parse(args[1]));
            server.Start();
            Console.WriteLine("Serving " + server._Folder + " on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _Listener.Stop();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _Listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // Stopped
            }
            catch (ObjectDisposedException)
            {
                // Stopped
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] requestLine = ReadLine(stream).Split(' ');
                    if (requestLine.Length < 3)
                    {
                        return;
                    }
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0)
                        {
                            headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                    }
                    string host;
                    headers.TryGetValue("Host", out host);
                    Uri target = requestLine[1].StartsWith("/") ? new Uri("http://" + host + requestLine[1]) : new Uri(requestLine[1]);
                    string path = Path.GetFullPath(Path.Combine(_Folder, target.Host, Uri.UnescapeDataString(target.AbsolutePath).TrimStart('/')));
                    Console.WriteLine(requestLine[0] + " " + target + " -> " + path);

                    if (!path.StartsWith(_Folder + Path.DirectorySeparatorChar) || !File.Exists(path))
                    {
                        Write(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("Not found"));
                    }
                    else
                    {
                        string contentType = path.EndsWith(".zip", StringComparison.OrdinalIgnoreCase) ? "application/zip" : "application/xml";
                        Write(stream, "200 OK", contentType, File.ReadAllBytes(path));
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return line.ToString();
        }

        static void Write(Stream stream, string status, string contentType, byte[] body)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType
                + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
