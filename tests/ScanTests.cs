/*
 * Drives the app through the Phone host against a local TestServer and checks what
 * MainPage.AnalyzeColorsAsync returns and shows for a decoded answer, a decoding error code, a
 * failed HTTP status, an unreachable server and a real sample frame. Toasts are checked through
 * the console text captured in output, where they appear as "toast: ..." lines. Each TestServer
 * must be created before the scan starts, because its constructor points DRALADEX_SERVER at its
 * own port.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DralaDex.CustomViews;
using DralaDex.Host;
using DralaDex.Views;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DralaDex.Tests
{
    public class ScanTests
    {
        /// <summary>
        /// Decoded record that goes into the server answer's "cdm" field as a JSON string, not as a
        /// nested object.
        /// </summary>
        public const string Cdm = "{\"decodingResult\":\"1\",\"demoVersion\":true,\"makerAddress\":\"Via Roma 1\",\"makerCity\":\"Siena\","
            + "\"makerDescription\":\"Mill\",\"makerName\":\"Acme\",\"makerWebSite\":\"www.acme.example\",\"makerZipCode\":\"53100\","
            + "\"productCategory\":\"Food\",\"productDescription\":\"Good\",\"productName\":\"Oil\",\"productPrice\":2.5,"
            + "\"productCode\":\"OIL01\",\"makerId\":7,\"makerMail\":\"info@acme.example\"}";

        /// <summary>
        /// A 15 by 15 grid whose cells hold (row + column) % 6, so values stay in 0..5; row 2,
        /// column 5 gives 7 % 6 = 1.
        /// </summary>
        private static readonly int[][] Matrix = Enumerable.Range(0, 15).Select(row => Enumerable.Range(0, 15).Select(column => (row + column) % 6).ToArray()).ToArray();

        /// <summary>
        /// Receives everything the app writes to the console, which includes the toast lines the
        /// tests search.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly App app;

        // The phone, in English, on the camera page.
        public ScanTests()
        {
            // Redirected before the app starts so that anything it writes from startup onward
            // lands in output.
            Console.SetOut(output);
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            app = Phone.Start();
            // A constructor cannot await, so the tap is waited on synchronously and every test
            // starts on the camera page.
            Phone.Tap(app, "camera").Wait();
        }

        [Fact]
        public async Task DecodedAnswerOpensTheResultPageAfterPostingTheMatrixAndLanguage()
        {
            // Switched to Italian only after startup; the language flag read at scan time must
            // then come out as language_ita = true.
            CultureInfo.CurrentUICulture = new CultureInfo("it-IT");
            // Completing this task releases the held answer; until then TestServer keeps the reply
            // back for up to 5 s.
            var answer = new TaskCompletionSource();
            using var server = new TestServer { Answer = new JObject { ["success"] = true, ["cdm"] = Cdm }.ToString(), AnswerHeld = answer.Task };

            // The call leaves the phone's thread free while the server has not answered.
            Task<string> scan = MainPage.Instance.AnalyzeColorsAsync(Matrix);
            // Fails if AnalyzeColorsAsync blocks until the server answers instead of returning a
            // pending task.
            Assert.False(scan.IsCompleted);
            answer.SetResult();
            // An empty string is the result for a successful decode.
            Assert.Equal("", await scan);

            Assert.IsType<ResultPage>(app.MainPage.Navigation.ModalStack.Last());
            JObject body = JObject.Parse(server.Body);
            Assert.True((bool)body["language_ita"]);
            // IntMatrix holds a JSON string that itself wraps the grid under "matrix", so it is
            // parsed twice before comparing with Matrix.
            Assert.Equal(Matrix, JObject.Parse((string)body["IntMatrix"])["matrix"].ToObject<int[][]>());
        }

        [Fact]
        public async Task UnreadableCodeShowsItsToastAndPutsTheCameraBackToScanning()
        {
            using var server = new TestServer { Answer = "{\"success\":false,\"error_code\":\"DEC001\"}" };

            // When success is false, the server's error_code comes back unchanged as the result.
            Assert.Equal("DEC001", await MainPage.Instance.AnalyzeColorsAsync(Matrix));

            Assert.Contains("toast: The code could not be read, please try again", output.ToString());
            // The static camera status is left at StopRunning after the failed decode.
            Assert.Equal(CameraOptions.StopRunning, CameraPreview.CameraStatic);
            Assert.IsType<CameraPage>(app.MainPage.Navigation.ModalStack.Last());
        }

        [Fact]
        public async Task FailedStatusShowsServerError()
        {
            // Empty Answer with status 500; the result is "DEC004" and the toast reads "Server
            // Error".
            using var server = new TestServer { Status = 500 };

            Assert.Equal("DEC004", await MainPage.Instance.AnalyzeColorsAsync(Matrix));

            Assert.Contains("toast: Server Error", output.ToString());
        }

        [Fact]
        public async Task NoServerShowsTheClientErrorToast()
        {
            // Starting and at once disposing a server leaves DRALADEX_SERVER pointing at a port
            // where nothing listens.
            new TestServer().Dispose();

            Assert.Equal("Unable to connect", await MainPage.Instance.AnalyzeColorsAsync(Matrix));

            Assert.Contains("toast: Unable to reach the server", output.ToString());
            Assert.Equal(CameraOptions.StopRunning, CameraPreview.CameraStatic);
        }

        [Fact]
        public async Task ScanReadsTheColourCodeOfAFrame()
        {
            using var server = new TestServer { Answer = "{\"success\":false,\"error_code\":\"DEC002\"}" };

            // The "scan" command takes a picture path; the server's DEC002 answer lets the test
            // inspect the matrix that was posted.
            await Phone.Tap(app, "scan " + Path.Combine(AppContext.BaseDirectory, "Samples", "no_code.png"));

            int[][] matrix = JObject.Parse((string)JObject.Parse(server.Body)["IntMatrix"])["matrix"].ToObject<int[][]>();
            // Row 0 alternates 0 and 3 across all 15 columns.
            Assert.Equal(new[] { 0, 3, 0, 3, 0, 3, 0, 3, 0, 3, 0, 3, 0, 3, 0 }, matrix[0]);
            Assert.Equal(new[] { 3, 3, 3, 3, -1, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 }, matrix[3]);
            Assert.Contains("toast: This code is not registered", output.ToString());
        }
    }
}
