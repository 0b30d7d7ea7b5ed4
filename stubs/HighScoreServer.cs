// Stand-in for the game's high-score server: an HTTP listener on 127.0.0.1, on a free port, that
// keeps each posted name and score in a table in memory, prints it, and answers with the table.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class HighScoreServer {
    public List<string> table = new List<string>();
    public string address;

    public HighScoreServer()
    {
        TcpListener freePort = new TcpListener(IPAddress.Loopback, 0);
        freePort.Start();
        address = "http://127.0.0.1:" + ((IPEndPoint)freePort.LocalEndpoint).Port + "/";
        freePort.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(address);
        listener.Start();
        Task.Run(() => { while (true) answer(listener.GetContext()); });
    }

    void answer(HttpListenerContext context)
    {
        string body;
        lock (table) {
            table.Add(context.Request.QueryString["name"] + " " + context.Request.QueryString["score"]);
            body = string.Join("\n", table);
        }
        Console.WriteLine("High-score server table:\n" + body);
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
