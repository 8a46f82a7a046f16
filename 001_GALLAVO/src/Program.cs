using System;

namespace GalacticArmsRace
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            using (var game = new GalacticArmsRace())
                game.Run();
        }
    }
}
