// The start: plays the engine's part. It starts the game-server stand-in on loopback, registers the scene table,
// opens the first scene and runs the frame loop.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int frames = 600;
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            using (var server = new GameServer.GameServerStandIn())
            {
                Environment.SetEnvironmentVariable("GAME_SERVER", server.Start());
                Scenes.Register();
                SceneManager.LoadScene(Scenes.First);
                EngineLoop.Run(frames);
            }
            Console.WriteLine("Host: ran " + Time.frameCount + " frames.");
            return 0;
        }
    }
}
