// Stand-in for TurboActivate.exe, the activation program (and its licence server) that the
// Help > Activate... menu starts from the program's folder. There is no licence server behind it:
// it says so, activates nothing and exits, so the program's own check afterwards finds the copy
// still not activated.
using System;

namespace TurboActivateExe
{
    public static class Program
    {
        /// <summary>
        /// Exit code 1: no product key was activated.
        /// </summary>
        public static int Main(string[] args)
        {
            Console.WriteLine("TurboActivate.exe stand-in: there is no licence server, so nothing is activated.");
            return 1;
        }
    }
}
