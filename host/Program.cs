// The host: plays Unity's part for the game. Starts the first scene, then takes one command a line.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            HostGame.Start();
            Commands commands = new Commands(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!commands.Execute(line)) return 0;
            }
            commands.Execute("quit");
            return 0;
        }
    }
}
