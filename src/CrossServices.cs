/*
 * Declares two interfaces for platform-specific services: CrossDevice for taking photos, cropping
 * images, processing image bytes into an integer matrix and controlling the camera, and IMessage
 * for showing and dismissing alerts.
 */
using Plugin.Media.Abstractions;
using System.Threading.Tasks;


//Interfaces for native methods

namespace DralaDex
{
    public interface CrossDevice
    {
        Task<MediaFile> GetPhotoAsync();

        void CropImage(string filePath);

        byte[] CropImageFromBytes(byte[] imgBytes);

        int GetDevice();

        int[][] ProcessImage(byte[] data);

        void hideProgressBar();

        void CloseCamera();

        void ReopenCamera();

    }

    public interface IMessage
    {
        void LongAlert(string message);

        void ShortAlert(string message);

        void DisposeAlert();

    }
}
