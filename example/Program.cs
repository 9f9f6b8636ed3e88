using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// dotnet run --project example [-- SCENE] [--data DIR]: loads the scene (default Main) and runs
    /// 30 frames a second of game time while it reads typed commands (see Host).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string scene = "Main";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") Application.persistentDataPath = args[++i];
                else scene = args[i];
            }

            Scenes.Register();
            Engine.LoadScene(scene);
            Engine.Frame();
            Console.WriteLine($"scene {scene}; save in {Application.persistentDataPath}; type show, click, tap, drag, scroll, key, wait or quit");

            var commands = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) commands.Add(line);
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            while (!commands.IsCompleted)
            {
                if (commands.TryTake(out var command, (int)(Engine.FrameTime * 1000)))
                {
                    if (!Host.Run(command)) return;
                }
                else
                {
                    Engine.Frame();
                }
            }
        }
    }
}
