using System;

namespace Example
{
    /// <summary>Starts the game as the Unity player does (scene 0) and runs it on typed commands until quit.</summary>
    public static class Program
    {
        public static void Main()
        {
            var player = new Player();
            player.Boot();
            Console.WriteLine(player.Screen());
            Console.WriteLine("commands: click NAME | wait SECONDS | key NAME | pointer X Y | show | quit");
            string line;
            while (!player.Quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine(player.Execute(line));
            }
        }
    }
}
