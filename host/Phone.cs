using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DralaDex.CustomViews;
using DralaDex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DralaDex.Host
{
    /// <summary>
    /// What the phone's head does: it sets Xamarin.Forms up, registers the platform's services and
    /// loads the app; the screen is written as text and the taps come as commands.
    /// </summary>
    public static class Phone
    {
        public static PhoneDevice Device { get; private set; }

        static Phone()
        {
            Xamarin.Forms.Device.PlatformServices = new PlatformServices();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IMessage>(new Toast());
            // Page.DisplayAlert reaches the platform here; with two buttons the next input line answers.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, alert) =>
            {
                string[] buttons = new[] { alert.Accept, alert.Cancel }.Where(button => button != null).ToArray();
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message + " [" + string.Join(" / ", buttons) + "]" + (buttons.Length == 2 ? " (y accepts)" : ""));
                alert.SetResult(buttons.Length == 2 && Console.ReadLine()?.Trim() == "y");
            });
        }

        public static App Start()
        {
            Device = new PhoneDevice();
            DependencyService.RegisterSingleton<CrossDevice>(Device);
            App app = new App();
            // The platform shows the main page; until then its alerts wait.
            ((NavigationPage)app.MainPage).CurrentPage.IsPlatformEnabled = true;
            return app;
        }

        /// <summary>
        /// The page on top: the top popup, else the top modal page, else the navigation page's page.
        /// </summary>
        public static Page TopPage(App app)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                return PopupNavigation.Instance.PopupStack.Last();
            if (app.MainPage.Navigation.ModalStack.Count > 0)
                return app.MainPage.Navigation.ModalStack.Last();
            return ((NavigationPage)app.MainPage).CurrentPage;
        }

        public static async Task Tap(App app, string command)
        {
            Page page = TopPage(app);
            string[] words = command.Split(' ', 2);
            switch (words[0])
            {
                case "info":
                    page.FindByName<ImageButton>("get_info")?.SendClicked();
                    break;
                case "camera":
                    page.FindByName<ImageButton>("takePhoto")?.SendClicked();
                    break;
                // The phone's back key closes the top popup, else the top modal page.
                case "back":
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                        await PopupNavigation.Instance.PopAsync();
                    else if (app.MainPage.Navigation.ModalStack.Count > 0)
                        await app.MainPage.Navigation.PopModalAsync();
                    break;
                // The camera sees the picture FILE.
                case "scan":
                    if (!(page is CameraPage || page is CameraPageLive) || !Device.CameraOpen)
                    {
                        Console.WriteLine("the camera is closed");
                        break;
                    }
                    byte[] frame = File.ReadAllBytes(words[1]);
                    // The camera's renderer hands the picture to the page's preview.
                    CameraPreview.setByteImage(frame);
                    (page as CameraPage)?.FindByName<CameraPreview>("CameraPreview").PictureTaken();
                    int[][] colors = Device.ProcessImage(frame);
                    if (page is CameraPageLive)
                        await MainPage.Instance.AnalyzeColorsIOSAsync(colors);
                    else
                        await MainPage.Instance.AnalyzeColorsAsync(colors);
                    break;
                // Taps on the result page.
                case "website":
                case "mail":
                    foreach (TapGestureRecognizer tap in page.FindByName<Label>(words[0])?.GestureRecognizers ?? Enumerable.Empty<IGestureRecognizer>())
                        tap.Command.Execute(null);
                    break;
                case "close":
                    page.FindByName<Button>("close")?.SendClicked();
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    break;
            }
        }

        /// <summary>
        /// The page on top as text, once what it awaits on the main thread has ended: its type, then
        /// each visible label's and button's text and each picture's source, where they have one.
        /// </summary>
        public static string Screen(App app)
        {
            MainThread.Instance.Settle();
            Page page = TopPage(app);
            var screen = new StringBuilder("[" + page.GetType().Name + "]" + Environment.NewLine);
            Describe(page, screen);
            return screen.ToString();
        }

        static void Describe(Element element, StringBuilder screen)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    screen.AppendLine("Label: " + label.Text);
                    break;
                case Button button:
                    screen.AppendLine("Button: " + button.Text);
                    break;
                case Image image when Source(image.Source) != null:
                    screen.AppendLine("Image: " + Source(image.Source));
                    break;
                case ImageButton imageButton:
                    screen.AppendLine("ImageButton: " + Source(imageButton.Source));
                    break;
            }
            foreach (Element child in ((IElementController)element).LogicalChildren)
                Describe(child, screen);
        }

        static string Source(ImageSource source) => (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.ToString();
    }
}
