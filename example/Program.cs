// The start: registers the scenes, loads "loading" and plays the commands read from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Scenes.RegisterAll();
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null) Host.Run(line);
    }
}
