using System;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: plays the Game scene from commands typed one a line, printing the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Console.WriteLine(Host.Commands);
        Host.Launch();
        Console.WriteLine(Host.Screenshot());
        string command;
        while (!FrameDriver.Quit && (command = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + command);
            Console.WriteLine(Host.Do(command) ? Host.Screenshot() : Host.Commands);
        }
        if (FrameDriver.Quit)
        {
            Console.WriteLine("The app has exited.");
        }
    }
}
