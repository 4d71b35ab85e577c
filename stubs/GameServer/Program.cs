// Stand-in for the game's server: accepts clients on 127.0.0.1 (port 1234, or --port N), reads the
// frames of Tools.EncodePacket, checks each request's signature as Tools.Encryption makes it, and
// answers a good request with one frame ReEnNetModel {d = ReNetModel {c = 1001, m = the request's
// NetModle JSON}}. A bad signature is logged and gets no answer.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

public static class Program
{
    public static int Main(string[] args)
    {
        int port = 1234;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            Socket client = listener.AcceptSocket();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(Socket client)
    {
        List<byte> cache = new List<byte>();
        byte[] buffer = new byte[4096];
        int n;
        while ((n = client.Receive(buffer)) > 0)
        {
            for (int i = 0; i < n; i++) cache.Add(buffer[i]);
            byte[] body;
            while ((body = Tools.DecodePackets(ref cache)) != null)
            {
                string json = Encoding.UTF8.GetString(body);
                Console.WriteLine("request " + json);
                EnNetModel request = JsonConvert.DeserializeObject<EnNetModel>(json);
                if (request.s != Tools.Encryption(request.d, request.t, request.v, request.p, "YOUR_SIGN_KEY"))
                {
                    Console.WriteLine("bad signature, no answer");
                    continue;
                }
                ReNetModel reply = new ReNetModel();
                reply.c = 1001;
                reply.m = request.d;
                ReEnNetModel answer = new ReEnNetModel();
                answer.d = JsonConvert.SerializeObject(reply);
                string text = JsonConvert.SerializeObject(answer);
                Console.WriteLine("answer " + text);
                client.Send(Tools.EncodePacket(Encoding.UTF8.GetBytes(text)));
            }
        }
        client.Close();
    }
}
