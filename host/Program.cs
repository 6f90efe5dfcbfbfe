using System;
using System.Threading.Tasks;

namespace DralaDex.Host
{
    /// <summary>
    /// Starts the app as a phone would and prints its screen; then reads a tap a line: info, camera,
    /// scan FILE, website, mail, close, back, quit.
    /// </summary>
    static class Program
    {
        static async Task Main()
        {
            App app = Phone.Start();
            Console.Write(Phone.Screen(app));
            string command;
            while ((command = Console.ReadLine()?.Trim()) != null && command != "quit")
            {
                await Phone.Tap(app, command);
                Console.Write(Phone.Screen(app));
            }
        }
    }
}
