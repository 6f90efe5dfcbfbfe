/*
 * Drives the result flow through the console phone host against a test decoding server whose
 * answer, status and picture reply each test sets. xUnit makes a fresh instance for each test, so
 * each test starts with the constructor's English phone on the camera page and its default answer,
 * and Dispose disposes that server. Scans skip the camera and hand a matrix straight to MainPage,
 * then read the screen as text once Phone.Screen has waited out pending main-thread work.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using DralaDex.Host;
using DralaDex.Views;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace DralaDex.Tests
{
    public class ResultTests : IDisposable
    {
        private readonly TestServer server = new TestServer();
        private readonly App app;

        // The phone, in English, on the camera page; the server decodes the code as ScanTests.Cdm,
        // a demo code whose picture it has.
        public ResultTests()
        {
            // Set before Start and before any scan, since the result texts choose Italian or
            // English from the UI culture at the time they are built.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            app = Phone.Start();
            // A constructor cannot await, so Wait blocks until the camera tap has run.
            Phone.Tap(app, "camera").Wait();
            // The cdm field is itself a JSON string, the same shape the stub server answers with.
            server.Answer = new JObject { ["success"] = true, ["cdm"] = ScanTests.Cdm }.ToString();
        }

        public void Dispose() => server.Dispose();

        private async Task<string> Scan()
        {
            // Enumerable.Repeat puts one shared all-zero row in all 15 slots, which works because
            // the rows are only read.
            await MainPage.Instance.AnalyzeColorsAsync(Enumerable.Repeat(new int[15], 15).ToArray());
            return Phone.Screen(app);
        }

        [Fact]
        public async Task ResultPageShowsTheProductItsPictureAndItsMaker()
        {
            var picture = new TaskCompletionSource();
            server.PictureHeld = picture.Task;

            // The page opens with the product before the server has answered for the picture.
            await MainPage.Instance.AnalyzeColorsAsync(Enumerable.Repeat(new int[15], 15).ToArray());
            Assert.Equal("Name: Oil<br>Category: Food<br>Description: Good<br>Price: 2.5", Phone.TopPage(app).FindByName<Label>("product").Text);
            // While the picture reply is held, the image has no Uri yet, so the page opens with
            // the product before the picture is known.
            Assert.Null(((UriImageSource)Phone.TopPage(app).FindByName<Image>("image").Source).Uri);
            picture.SetResult();

            Assert.Equal(string.Join(Environment.NewLine, "[ResultPage]", "Image: logo_ralrirex_2.png", "Label: Demo code",
                "Label: Product", "Image: " + Constants.UrlImageProducts + "7/OIL01.png",
                "Label: Name: Oil<br>Category: Food<br>Description: Good<br>Price: 2.5", "Label: Maker",
                "Label: Name: Acme", "Description: Mill", "Address: Via Roma 1", "City: Siena", "Zip code: 53100",
                "Label: Website: www.acme.example", "", "Label: Mail: info@acme.example", "", "Button: Close", ""), Phone.Screen(app));
        }

        [Fact]
        public async Task ResultPageTitlesAreItalianOnAnItalianPhone()
        {
            // Changed after the constructor but before the scan, which is still in time because
            // the texts are built for each answer.
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");

            string screen = await Scan();

            Assert.Contains("Label: Codice dimostrativo" + Environment.NewLine + "Label: Prodotto" + Environment.NewLine, screen);
            Assert.Contains("Label: Produttore" + Environment.NewLine, screen);
            Assert.EndsWith("Button: Chiudi" + Environment.NewLine, screen);
        }

        [Fact]
        public async Task CodeThatIsNoDemoAndHasNoPictureShowsNeither()
        {
            // Replace only works while ScanTests.Cdm holds exactly "demoVersion":true; any other
            // spacing leaves the string unchanged and the demo flag set.
            server.Answer = new JObject { ["success"] = true, ["cdm"] = ScanTests.Cdm.Replace("\"demoVersion\":true", "\"demoVersion\":false") }.ToString();
            server.PictureStatus = 404;

            string screen = await Scan();

            Assert.DoesNotContain("Demo code", screen);
            Assert.DoesNotContain("OIL01.png", screen);
            Assert.Contains("Label: Product" + Environment.NewLine + "Label: Name: Oil", screen);
        }

        [Fact]
        public async Task WebsiteAndMailTapsOpenTheMakersSiteAndMail()
        {
            await Scan();

            await Phone.Tap(app, "website");
            Assert.Equal(new Uri("https://www.acme.example"), Launcher.LastUri);
            await Phone.Tap(app, "mail");
            Assert.Equal(new Uri("mailto:info@acme.example"), Launcher.LastUri);
        }

        [Fact]
        public async Task CloseReopensTheCameraAndGoesBackToIt()
        {
            await Scan();
            // Opening the result page closes the camera, and close must reopen it.
            Assert.False(Phone.Device.CameraOpen);

            await Phone.Tap(app, "close");

            Assert.True(Phone.Device.CameraOpen);
            Assert.StartsWith("[CameraPage]", Phone.Screen(app));
        }

        [Fact]
        public async Task ResultWithoutProductKeepsOnlyTheTitlesAndClose()
        {
            // A failed answer still opens the result page, but without product, picture or demo
            // title.
            server.Status = 500;

            Assert.Equal(string.Join(Environment.NewLine, "[ResultPage]", "Image: logo_ralrirex_2.png",
                "Label: Product", "Label: Maker", "Button: Close", ""), await Scan());
        }
    }
}
