// Stand-in for the Plugin.Media package, which no registry serves: only the type that CrossDevice
// names.
namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
    }
}
