// Stand-in for the video sites, which can't be reached here: an HTTP proxy on 127.0.0.1 that answers
// each request from pages/<host>/<path> (content type from the extension), 404 otherwise.
// Run it with its port: dotnet run --project stubs/Sites -- 8080; tests start it in-process.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class SiteProxy
{
    private readonly TcpListener listener;
    private readonly string root;

    public SiteProxy(int port)
    {
        root = Path.Combine(AppContext.BaseDirectory, "pages");
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(accept) { IsBackground = true }.Start();
    }

    public string Address
    {
        get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        Console.WriteLine("Stand-in sites on " + new SiteProxy(int.Parse(args[0])).Address);
        Thread.Sleep(Timeout.Infinite);
    }

    private void accept()
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(state => answer(client));
        }
    }

    // request line "GET http://host/path HTTP/1.1", as a client sends it to its proxy
    private void answer(TcpClient client)
    {
        try
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = reader.ReadLine().Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }

                Uri uri = new Uri(request[1]);
                string file = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
                bool found = File.Exists(file);
                byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
                string head = found ? "200 OK\r\nContent-Type: " + contentType(file) : "404 Not Found";
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                if (request[0] != "HEAD")
                {
                    stream.Write(body);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private static string contentType(string file)
    {
        switch (Path.GetExtension(file))
        {
            case ".html": return "text/html; charset=utf-8";
            case ".jpg": return "image/jpeg";
            case ".mp4": return "video/mp4";
            case ".flv": return "video/x-flv";
            default: return "application/octet-stream";
        }
    }
}
