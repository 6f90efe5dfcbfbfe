/*
 * Checks what the user sees at startup and after tapping info or camera: the prompts and the info
 * picture follow the UI culture, and the camera page depends on the device and the permission.
 * Phone.Screen gives the current page as text, a bracketed page name then one "Kind: value" line
 * per element, each ending in Environment.NewLine. DRALADEX_DEVICE and DRALADEX_CAMERA are
 * process-wide environment variables, so each test clears the one it sets in a finally block, even
 * when an assertion fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using DralaDex.Host;
using Xunit;

// The app keeps static state (MainPage.Instance, the popup stack, the phone's services).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DralaDex.Tests
{
    public class StartTests
    {
        [Theory]
        [InlineData("en-US", "Point the camera at the colour code", "Tap here to learn how it works")]
        [InlineData("it-IT", "Inquadra il codice a colori con la fotocamera", "Tocca qui per sapere come funziona")]
        public void MainPageShowsThePromptsInThePhonesLanguage(string culture, string first, string second)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);

            App app = Phone.Start();

            // The trailing empty element makes the expected text end with a line break after the
            // last ImageButton line.
            Assert.Equal(string.Join(Environment.NewLine, "[MainPage]", "Image: logo_ralrirex_2.png", "Label: " + first,
                "ImageButton: button_camera.png", "Label: " + second, "ImageButton: ic_info.png", ""), Phone.Screen(app));
        }

        [Theory]
        [InlineData("en-US", "info_image_en.png")]
        [InlineData("it-IT", "info_image_ita.png")]
        public async Task InfoShowsThePictureOfThePhonesLanguage(string culture, string picture)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            App app = Phone.Start();

            // The screen is captured between opening the popup and tapping back; the last
            // assertion then checks that back returns to MainPage.
            await Phone.Tap(app, "info");
            string screen = Phone.Screen(app);
            await Phone.Tap(app, "back");

            Assert.Equal("[InfoPopup]" + Environment.NewLine + "Image: " + picture + Environment.NewLine, screen);
            Assert.StartsWith("[MainPage]", Phone.Screen(app));
        }

        [Theory]
        [InlineData("0", "[CameraPage]")]
        [InlineData("1", "[CameraPageLive]")]
        public async Task CameraWithThePermissionOpensTheDevicesCameraPage(string device, string page)
        {
            // "0" is expected to open CameraPage and "1" CameraPageLive.
            Environment.SetEnvironmentVariable("DRALADEX_DEVICE", device);
            try
            {
                App app = Phone.Start();

                await Phone.Tap(app, "camera");

                Assert.StartsWith(page + Environment.NewLine, Phone.Screen(app));
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRALADEX_DEVICE", null);
            }
        }

        [Fact]
        public async Task CameraWithoutThePermissionShowsTheAlertsAndStays()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            // Console input is replaced with a single "y" line for the duration of the run.
            Console.SetIn(new StringReader("y\n"));
            Environment.SetEnvironmentVariable("DRALADEX_CAMERA", "denied");
            try
            {
                App app = Phone.Start();

                await Phone.Tap(app, "camera");

                // An empty modal stack shows that no camera page was pushed after the permission
                // was denied.
                Assert.Empty(app.MainPage.Navigation.ModalStack);
                Assert.Contains("alert: Camera access needed:", output.ToString());
                Assert.Contains("alert: Could not access Camera:", output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("DRALADEX_CAMERA", null);
            }
        }
    }
}
