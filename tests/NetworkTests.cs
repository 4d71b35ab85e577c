/*
 * Checks the packet framing in Tools and a round trip through a separate GameServer process.
 * DecodePackets takes the buffer by ref and returns one payload per call, or null while a frame is
 * incomplete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

public class NetworkTests
{
    static byte[] Frame(string body)
    {
        return Tools.EncodePacket(Encoding.UTF8.GetBytes(body));
    }

    [Fact]
    public void APacketComesBackWholeAfterJunkAndAcrossTwoReads()
    {
        byte[] first = Frame("{\"d\":\"one\"}");
        List<byte> cache = new List<byte> { 1, 2, 3 };
        cache.AddRange(first.Take(6));
        // Three junk bytes plus only the first six bytes of a frame give null. The partial frame
        // stays in the cache and is completed by the next bytes.
        Assert.Null(Tools.DecodePackets(ref cache));
        cache.AddRange(first.Skip(6));
        cache.AddRange(Frame("two"));
        Assert.Equal("{\"d\":\"one\"}", Encoding.UTF8.GetString(Tools.DecodePackets(ref cache)));
        // Each call takes one frame out of the cache. The second call returns the second frame and
        // leaves the list empty.
        Assert.Equal("two", Encoding.UTF8.GetString(Tools.DecodePackets(ref cache)));
        Assert.Empty(cache);
    }

    [Fact]
    public void ASendThroughTheClientComesBackAsAHandled1001Answer()
    {
        string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\" --port 0") { RedirectStandardOutput = true };
        using (Process server = Process.Start(start))
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            try
            {
                // The server's first output line carries the port after a colon. The port is read
                // before the client starts, so NetworkSocketManager connects to it.
                NetworkSocketManager.Port = int.Parse(server.StandardOutput.ReadLine().Split(':')[1]);
                Console.SetOut(log);
                GamePlayer game = StartTests.NewGame();
                UiManager._Instance.NetworkSocketManager.Send(2, "hello");
                // Console output is captured, so the loop can wait up to 1000 rounds of 10 ms for
                // a ReNetModel line. It advances the game 0.02 seconds each round.
                for (int i = 0; i < 1000 && !log.ToString().Contains("\nReNetModel"); i++)
                {
                    Thread.Sleep(10);
                    game.Do("wait 0.02");
                }
            }
            finally
            {
                // The finally block restores the console and the default port 1234 and kills the
                // server, even when the wait fails.
                Console.SetOut(console);
                NetworkSocketManager.Port = 1234;
                server.Kill();
            }
            string said = log.ToString();
            Assert.DoesNotContain("SocketException", said);
            // The sent JSON body is itself an escaped string inside the logged message. That is
            // why the quotes are escaped at two levels.
            Assert.Contains("\\\"m\\\":\\\"{\\\\\\\"c\\\\\\\":2,\\\\\\\"m\\\\\\\":\\\\\\\"hello\\\\\\\"}\\\"", said);
            Assert.Contains("\nReNetModel", said);
            Assert.Empty(UiManager._Instance.NetworkSocketManager.reNetlist);
        }
    }
}
