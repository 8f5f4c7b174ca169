// Tests of the game through the scene the example builds, driven by its commands as the program is.
using System.Diagnostics;
using NUnit.Framework;
using UnityEngine;

public class ExampleTests
{
    private Host host;

    [TearDown]
    public void Clean()
    {
        host?.Clean();
        host = null;
    }

    private void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Command(command);
        }
    }

    [Test]
    public void ClickSelectsAndMoves()
    {
        host = Host.Build();
        Play("Pause", "click 4 1");
        Assert.AreEqual(host.Board.ChessPieces[4, 1], host.Board.SelectedChessPiece);
        StringAssert.Contains("3 .  .  .  . [.]", host.Screen());
        Play("click 4 3");
        Assert.IsNull(host.Board.ChessPieces[4, 1]);
        Assert.IsInstanceOf<Pawn>(host.Board.ChessPieces[4, 3]);
        StringAssert.Contains("move played", host.Screen());
        Play("click 4 6", "click 8 4", "click -1 5");
        Assert.AreEqual(host.Board.ChessPieces[4, 6], host.Board.SelectedChessPiece);
        Assert.IsFalse(host.Board.IsWhiteTurn);
    }

    [Test]
    public void HotSeatTurnsCamera()
    {
        host = Host.Build();
        Play("HotSeat", "Pause", "click 4 1", "click 4 3");
        Assert.AreEqual(180, host.Yaw);
        Play("click 4 6", "click 4 4");
        Assert.AreEqual(0, host.Yaw);
    }

    [Test]
    public void PauseStopsAndResumes()
    {
        host = Host.Build();
        Play("click 4 1", "Pause", "click 4 1", "Pause", "click 4 3");
        Assert.IsInstanceOf<Pawn>(host.Board.ChessPieces[4, 1]);
        StringAssert.Contains("paused", host.Screen());
        Play("Pause", "click 4 3");
        Assert.IsInstanceOf<Pawn>(host.Board.ChessPieces[4, 3]);
        Assert.IsFalse(host.Board.IsPaused);
    }

    [Test]
    public void ResetGivesFreshPausedBoard()
    {
        host = Host.Build();
        string start = host.Screen();
        Play("Pause", "click 4 1", "click 4 3", "Reset");
        Assert.AreEqual(start, host.Screen());
        Assert.IsTrue(host.Board.IsPaused);
        Assert.AreEqual(32, Object.FindObjectsOfType<Piece>().Length);
    }

    [Test]
    public void VolumeKeptForNextStart()
    {
        host = Host.Build();
        float volume = host.UI.slider.value > 0.5f ? 0.25f : 0.75f;
        Play("volume " + volume.ToString(System.Globalization.CultureInfo.InvariantCulture));
        Assert.AreEqual(volume, host.UI.soundPlayer.volume, 1e-4);
        host.Clean();
        host = Host.Build();
        Assert.AreEqual(volume, UserInterface.Instance.slider.value, 1e-4);
        Assert.AreEqual(volume, UserInterface.Instance.soundPlayer.volume, 1e-4);
    }

    [Test]
    public void DragTurnsCameraAndResetCameraTurnsBack()
    {
        host = Host.Build();
        Play("HotSeat", "drag 10 20");
        Assert.AreEqual(30, host.Yaw);
        Assert.AreEqual(16, host.Pitch);
        Play("drag 0 -30");
        Assert.AreEqual(-40, host.Pitch);
        Play("ResetCamera");
        Assert.AreEqual(0, host.Yaw);
        Assert.AreEqual(0, host.Pitch);
    }

    [Test]
    public void ExitEndsProgram()
    {
        string dll = typeof(Host).Assembly.Location;
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = System.IO.Path.GetDirectoryName(dll)
        };
        using Process program = Process.Start(start);
        program.StandardInput.WriteLine("Exit");
        program.StandardInput.Flush();
        // Input stays open: only Exit can end the program.
        bool ended = program.WaitForExit(30000);
        if (!ended) program.Kill();
        Assert.IsTrue(ended);
        StringAssert.Contains("Turn: white, paused", program.StandardOutput.ReadToEnd());
    }
}
