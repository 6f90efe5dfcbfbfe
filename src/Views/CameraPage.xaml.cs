/*
 * Hosts the camera preview and reacts to its static events: a finished picture reads the shared
 * byte buffer, and a dispose request pops this page off the modal stack. The constructor stores
 * the new page as the static instance that GetInstance returns, so other code can reach the latest
 * page and call setRunning to stop the camera.
 */
using DralaDex.CustomViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DralaDex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraPage : ContentPage
    {
        private MainPage mainPage;
        private static CameraPage _instance;

        public CameraPage(MainPage mainPage)
        {
            this.mainPage = mainPage;
            _instance = this;
            InitializeComponent();
            CameraPreview.PictureFinished += OnPictureFinished;
            CameraPreview.DisposeCamera += OnDisposeCamera;
        }
        private void OnDisposeCamera()
        {
            Navigation.PopModalAsync();
        }       

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void OnCameraClicked(object sender, System.EventArgs e)
        {
            // CameraClick is a plain settable property, so it must already hold a command when
            // this button is pressed.
            CameraPreview.CameraClick.Execute(null);
        }

        private void OnPictureFinished()
        {
            getImageByte();
        }

        public byte[] getImageByte()
        {
            return CameraPreview.getByte();
        }

        public void DisposeCamera()
        {
            CameraPreview.Camera = CameraOptions.Rear;
        }

        internal void setRunning(bool running)
        {
            // Only a false argument does anything, and true leaves the preview unchanged. Both
            // assignments go through the Camera setter, so CameraStatic ends at StopRunning.
            if(running == false)
            {
                CameraPreview.Camera = CameraOptions.Rear;
                CameraPreview.Camera = CameraOptions.StopRunning;
                CameraPreview.Running = running;
            }
            
        }

        public static CameraPage GetInstance()
        {
            // Returns null until a CameraPage has been constructed.
            return _instance;
        }
    }
}
