using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then runs frames about 60 times a second while typed commands,
/// one a line, run between frames; see README.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = new Scene();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        while (!lines.IsCompleted)
        {
            Engine.Frame();
            string line;
            if (lines.TryTake(out line, 16) && !scene.Run(line))
            {
                break;
            }
        }
    }
}
