/*
 * Defines a Xamarin.Forms view whose camera choice, running flag and image bytes are two-way
 * bindable properties. Captured bytes and notifications travel through static members that every
 * instance shares. Setting Camera also copies the value to CameraStatic, so code without an
 * instance can read the last selection. SetValue(byte[]) and setByteImage write the same static
 * buffer that getByte reads. PictureTaken and CallDispose raise static events for subscribers such
 * as a page.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace DralaDex.CustomViews
{
    public class CameraPreview : View
    {
        public static byte[] imgByte = null;

        public static readonly BindableProperty CameraProperty =
            BindableProperty.Create("Camera", typeof(CameraOptions), typeof(CameraPreview), CameraOptions.Front, BindingMode.TwoWay);

        public static BindableProperty RunningState =
            BindableProperty.Create("Running", typeof(bool), typeof(CameraPreview), false, BindingMode.TwoWay);

        public static BindableProperty ImageData =
            BindableProperty.Create("Image", typeof(byte[]), typeof(CameraPreview), null, BindingMode.TwoWay);

        Command cameraClick;

        public static event Action PictureFinished;
        public static event Action DisposeCamera;
        public static CameraOptions CameraStatic;

        public CameraOptions Camera
        {
            get => (CameraOptions)GetValue(CameraProperty);

            set
            {
                // The static copy is updated only through this setter; calling SetValue on
                // CameraProperty directly leaves CameraStatic unchanged.
                CameraStatic = value;
                SetValue(CameraProperty, value);
            }
        }

        public bool Running
        {
            get => (bool)GetValue(RunningState);
            set => SetValue(RunningState, value);
        }

        public byte[] Image
        {
            get => (byte[])GetValue(ImageData);
            set => SetValue(ImageData, value);
        }

        public Command CameraClick
        {
            get { return cameraClick; }
            set { cameraClick = value; }
        }

        /// <summary>
        /// This overload takes only a byte array and writes the shared static buffer, not the
        /// bindable Image property.
        /// </summary>
        public void SetValue(byte[] imgSource)
        {
            imgByte = imgSource;
        }

        public void PictureTaken()
        {
            PictureFinished?.Invoke();
        }

        public static byte[] getByte()
        {
            return imgByte;
        }

        public static void setByteImage(byte[] imgSource)
        {
            imgByte = imgSource;
        }

        public void CallDispose()
        {
            DisposeCamera?.Invoke();
        }
    }
}
