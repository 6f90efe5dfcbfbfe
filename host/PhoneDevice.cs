// Stand-in for the phone's native services that each platform registers (CrossServices.cs): the
// device kind from DRALADEX_DEVICE, a camera that opens and closes, the colour code read from a
// frame, and toasts written as lines.
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace DralaDex.Host
{
    public class PhoneDevice : CrossDevice
    {
        // The colour code's colours, by index: black, white, red, green, blue, yellow.
        static readonly SKColor[] Colours = { SKColors.Black, SKColors.White, SKColors.Red, SKColors.Lime, SKColors.Blue, SKColors.Yellow };

        // How far a pixel may be from a colour of the code and still be read as that colour.
        const int Near = 100;

        public bool CameraOpen { get; private set; } = true;

        public int GetDevice() => int.TryParse(Environment.GetEnvironmentVariable("DRALADEX_DEVICE"), out int device) ? device : 0;

        public void CloseCamera() => CameraOpen = false;

        public void ReopenCamera() => CameraOpen = true;

        /// <summary>
        /// The frame is the whole code: 15 x 15 equal cells, each cell's centre pixel read as the index
        /// of the nearest colour of the code, or -1 when none of them is near.
        /// </summary>
        public int[][] ProcessImage(byte[] data)
        {
            using SKBitmap frame = SKBitmap.Decode(data);
            int[][] matrix = new int[15][];
            for (int row = 0; row < 15; row++)
            {
                matrix[row] = new int[15];
                for (int column = 0; column < 15; column++)
                {
                    SKColor pixel = frame.GetPixel((2 * column + 1) * frame.Width / 30, (2 * row + 1) * frame.Height / 30);
                    int nearest = -1, distance = Near * Near;
                    for (int colour = 0; colour < Colours.Length; colour++)
                    {
                        int red = pixel.Red - Colours[colour].Red, green = pixel.Green - Colours[colour].Green, blue = pixel.Blue - Colours[colour].Blue;
                        int away = red * red + green * green + blue * blue;
                        if (away < distance)
                        {
                            distance = away;
                            nearest = colour;
                        }
                    }
                    matrix[row][column] = nearest;
                }
            }
            return matrix;
        }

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
