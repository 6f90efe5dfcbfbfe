// Stand-in for the phone's part of Xamarin.Essentials: the package's netstandard build throws
// anywhere but on a phone. A display of a fixed size, and a launcher that writes what it opens.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public struct DisplayInfo
    {
        public double Height { get; set; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo { Height = 1920 };
    }

    public static class Launcher
    {
        public static Uri LastUri { get; private set; }

        public static Task OpenAsync(Uri uri)
        {
            LastUri = uri;
            Console.WriteLine("open: " + uri);
            return Task.CompletedTask;
        }
    }
}
