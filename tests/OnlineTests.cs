// Online play through the Photon stand-ins: the game server, this process's scene (Host) and an example program.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NUnit.Framework;

public class OnlineTests
{
    private Host host;
    private Process server, other;
    private readonly StringBuilder otherOutput = new StringBuilder();

    [TearDown]
    public void Clean()
    {
        PhotonNetwork.Disconnect();
        host?.Clean();
        foreach (Process p in new[] { other, server })
        {
            if (p != null && !p.HasExited) p.Kill();
        }
    }

    private static Process Start(Type program, string arguments)
    {
        string dll = program.Assembly.Location;
        return Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + arguments)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Path.GetDirectoryName(dll)
        });
    }

    private void Play(bool here, params string[] commands)
    {
        foreach (string command in commands)
        {
            if (here) host.Command(command);
            else other.StandardInput.WriteLine(command);
        }
        if (!here) other.StandardInput.Flush();
    }

    // Asserts that this program's or the other's screen shows the text within a few seconds (frames run meanwhile).
    private string Shows(bool here, string text)
    {
        Play(here, "wait 0.1");
        if (!here) Play(false, "wait 2");
        string screen = "";
        for (int i = 0; i < 50 && !screen.Contains(text); i++)
        {
            lock (otherOutput)
            {
                screen = here ? host.Screen() : otherOutput.ToString();
            }
            screen = screen.Substring(Math.Max(0, screen.LastIndexOf("  0  1")));
            if (here) host.Command("wait 0.1");
            else Thread.Sleep(100);
        }
        StringAssert.Contains(text, screen);
        return screen;
    }

    [Test]
    public void TwoProgramsPlayOnline()
    {
        server = Start(typeof(PhotonServer), "5055");
        StringAssert.StartsWith("listening on 127.0.0.1:5055", server.StandardOutput.ReadLine());
        other = Start(typeof(Host), "");
        other.OutputDataReceived += (sender, e) => { lock (otherOutput) otherOutput.Append(e.Data + "\n"); };
        other.BeginOutputReadLine();
        host = Host.Build();
        Play(true, "Online", "TryConnecting");
        Shows(true, "Panels: connecting");
        Play(false, "Online", "TryConnecting");
        string otherScreen = Shows(false, "Panels: inGameButton");
        Shows(true, "Turn: white\nPanels: inGameButton");

        // Opposite colours: the camera of the other program turns to its own side.
        bool white = PhotonNetwork.player.GetTeam() == PunTeams.Team.white;
        StringAssert.Contains(white ? "yaw 180" : "yaw 0,", otherScreen);
        Play(white, "click 4 1", "click 4 3");
        Shows(!white, "3 .  .  .  .  P  .  .  . ");
        Play(!white, "click 4 6", "click 4 4");
        Shows(white, "4 .  .  .  .  p  .  .  . \n3 .  .  .  .  P");

        // The other program ends; once its slot's PlayerTtl is over this one shows playerLeft and pauses.
        Play(false, "Exit");
        Assert.IsTrue(other.WaitForExit(10000));
        Shows(true, "paused\nPanels: playerLeft\n");
    }

    [Test]
    public void TryConnectingWithNoServerChangesNothing()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        free.Stop();
        ServerSettings settings = PhotonNetwork.PhotonServerSettings;
        int port = settings.ServerPort;
        settings.ServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
        host = Host.Build();
        host.Command("Online");
        string screen = host.Screen();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            host.Command("TryConnecting");
        }
        finally
        {
            Console.SetOut(console);
            settings.ServerPort = port;
        }
        StringAssert.Contains("result = False", output.ToString());
        Assert.AreEqual(screen, host.Screen());
        Assert.IsNull(PhotonNetwork.room);
    }
}
