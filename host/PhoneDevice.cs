// Stand-in for the phone's native services that each platform registers (CrossServices.cs): the
// device kind from DRALADEX_DEVICE, a camera that opens and closes, and toasts written as lines.
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace DralaDex.Host
{
    public class PhoneDevice : CrossDevice
    {
        public bool CameraOpen { get; private set; } = true;

        public int GetDevice() => int.TryParse(Environment.GetEnvironmentVariable("DRALADEX_DEVICE"), out int device) ? device : 0;

        public void CloseCamera() => CameraOpen = false;

        public void ReopenCamera() => CameraOpen = true;

        public int[][] ProcessImage(byte[] data) => throw new NotSupportedException();

        public Task<MediaFile> GetPhotoAsync() => throw new NotSupportedException();

        public void CropImage(string filePath) => throw new NotSupportedException();

        public byte[] CropImageFromBytes(byte[] imgBytes) => throw new NotSupportedException();

        public void hideProgressBar()
        {
        }
    }

    // A console keeps no toast on screen, so there is none for DisposeAlert to end.
    class Toast : IMessage
    {
        public void LongAlert(string message) => Console.WriteLine("toast: " + message);

        public void ShortAlert(string message) => Console.WriteLine("toast: " + message);

        public void DisposeAlert()
        {
        }
    }
}
