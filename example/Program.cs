using System;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example`, then one command a line on standard input until it
/// ends or the game quits. A line starting with # is a comment.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Write(Host.Start());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Write(Host.Run(line));
        }
    }

    static void Write(string text)
    {
        if (text.Length > 0) Console.WriteLine(text);
    }
}
