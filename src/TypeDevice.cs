namespace DralaDex
{
    /// <summary>
    /// The kinds of device that CrossDevice.GetDevice() answers; a tablet gets the large layout.
    /// </summary>
    public enum TypeDevice
    {
        PHONE,
        TABLET
    }
}
