using Xamarin.Forms;

namespace DralaDex.CustomViews
{    
    /// <summary>
    /// Represent the options for the camera.
    /// </summary>
    public enum CameraOptions
    {
        /// <summary>
        /// Mixes camera selection (Rear, Front) with run-state commands (StopRunning,
        /// StartRunning).
        /// </summary>
        Rear,
        Front,
        StopRunning,
        StartRunning
    }

}
