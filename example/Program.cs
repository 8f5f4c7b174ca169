// The start of the example: builds the scene, then runs one command a line from its input and shows the screen.
using System;
using UnityEngine;

internal static class Program
{
    private static void Main()
    {
        Host host = Host.Build();
        string screen = host.Screen();
        Console.Write(screen);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                host.Command(line.Trim());
            }
            catch (FormatException)
            {
                Console.WriteLine("bad command: " + line);
            }
            string next = host.Screen();
            if (next != screen) Console.Write("\n" + next);
            screen = next;
        }
    }
}
