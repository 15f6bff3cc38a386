using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: loads MainMenu and runs the frames the player's commands on standard input ask for.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var session = new Session(Console.WriteLine);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) session.Run(line);
        }
    }
}
