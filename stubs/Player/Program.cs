// The player (stubs/Player), standing in for the Unity host: the frame loop. Runs the game at real-time pace and
// reads typed commands from stdin, one a line, until EOF or `quit`.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            int width = 750, height = 1334;
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sudoku-player");
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (args[i] == "--width" && value != null) width = int.Parse(value);
                else if (args[i] == "--height" && value != null) height = int.Parse(value);
                else if (args[i] == "--data" && value != null) data = value;
                else
                {
                    Console.Error.WriteLine("usage: Player.exe [--width N] [--height N] [--data DIR]   (commands on stdin)");
                    return 2;
                }
            }

            // The scripts print Chinese: UTF-8 whatever locale is installed.
            Console.OutputEncoding = Console.InputEncoding = new UTF8Encoding(false);
            EngineHost.Out = Console.Out;
            Session session = Session.Start(data, width, height);
            session.RealTime = true;
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            bool echo = Console.IsInputRedirected;
            while (!session.Quit)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    if (echo && line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
                    session.Run(line);
                }
                else if (lines.IsCompleted) break;
                else session.Wait(1f / 60);
            }
            Console.Out.Flush();
            // Environment.Exit ends the process here with code 0, so the return below never runs;
            // a Unity player does not stop when its input ends, and keeps running until
            // Application.Quit.
            Environment.Exit(0);
            return 0;
        }
    }
}
