using System;
using System.ComponentModel;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Plugin.Permissions.CrossPermissions;

using DralaDex.ServerConnector;

using Rg.Plugins.Popup.Services;
using System.Globalization;

namespace DralaDex.Views
{
    [DesignTimeVisible(true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        private DecodingResult results;

        /// <summary>
        /// Read once in the constructor, so a language change while the app runs has no effect on
        /// this page. Only "it" selects Italian; any other code falls back to English.
        /// </summary>
        private readonly String language;
        private readonly RestService _restService;

        /// <summary>
        /// Value 1 selects the live-scan page and the larger layout ratios; every other value uses
        /// the standard camera page.
        /// </summary>
        private int device;

        private CameraPage cameraPage;
        private CameraPageLive cameraPageLive;

        private byte[] data;
        private InfoPopup _infopopup;
      
        /// <summary>
        /// Holds the most recently constructed page; each new MainPage overwrites it.
        /// </summary>
        public static MainPage Instance;

        public MainPage()
        {
            Instance = this;
            language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            _restService = new RestService();

            SetMainPageLayout();
            SetEventListener();
        }

        private void SetEventListener()
        {
            //This event launch the camera to detecting tank
            takePhoto.Clicked += async (object sender, EventArgs args) =>
            {
                //check camera permission
                bool cameraPermission = await GetCameraPermission();

                // A denied or failed permission check leaves the user on this page without opening
                // any camera.
                if (!cameraPermission)
                    return;

                //if there is already a camera page delete it
                if (cameraPage != null)
                    cameraPage = null;

                //if it is a modern device (iPhone X) with notch use the continuous scan otherwise isn't usable
                if (device == 1)
                {
                    //set up the modal page with live stream
                    await Navigation.PushModalAsync(cameraPageLive = new CameraPageLive());
                }
                else //else use the standard camera
                {
                        //if there is not a camerapage yet create it
                        if (cameraPage == null)
                        {
                            // Each tap builds a new page, because the earlier reference is cleared
                            // just above. The page receives this instance so it can hand back its
                            // results.
                            await Navigation.PushModalAsync(cameraPage = new CameraPage(this));
                        }
                        else //otherwise show the current one (so the user can start again)
                        {
                            await Navigation.PushModalAsync(cameraPage);
                        }
                }
            };


            get_info.Clicked += async (object sender, EventArgs args) =>
            {
                    // Pushes the same popup instance each time it is shown.
                    await PopupNavigation.Instance.PushAsync(_infopopup);
            };
        }


        private void SetMainPageLayout()
        {
            //enable hide navigation bar
            NavigationPage.SetHasNavigationBar(this, false);

            // Must run before the labels and buttons are used, since the named XAML elements are
            // created here.
            InitializeComponent();
            //get the devica model
            device = DependencyService.Get<CrossDevice>().GetDevice();
            ResizeComponent(device);

            //check language in system and apply it
            if (language.Equals("it"))
            {
                FirstString.Text = Strings.FirstStringIt;
                SecondString.Text = Strings.SecondStringIt;
            }
            else
            {
                FirstString.Text = Strings.FirstStringEn;
                SecondString.Text = Strings.SecondStringEn;
            }

            // Built once with the startup language and reused on every info tap.
            _infopopup = new InfoPopup(language);
        }


        //Resize elements in the main page view according with device screen
        //We need this because the position and size of elements inside a stacklayout or a grid can't specified in xaml
        private void ResizeComponent(int device)
        {
            // Sizes are fractions of the display height in pixels. For example, a height of 2436
            // on device 1 gives a logo and button of 243.6 and an info button of 121.8.
            int height = (int)DeviceDisplay.MainDisplayInfo.Height;

            //for iPhone with notch
            if (device == 1)
            {
                img_logo.HeightRequest = height * 0.1;
                takePhoto.HeightRequest = height * 0.1;
                get_info.HeightRequest = height * 0.05;
            }
            else
            {
                img_logo.HeightRequest = height * 0.06;
                takePhoto.HeightRequest = height * 0.06;
                get_info.HeightRequest = height * 0.03;
            }
        }

        private async System.Threading.Tasks.Task<bool> GetCameraPermission()
        {
            try
            {
                // The dialogs are skipped entirely when the permission is already granted.
                var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                if (status != PermissionStatus.Granted)
                {
                    // The explanation dialog appears only when the platform asks for a rationale.
                    // Choosing CANCEL returns false without issuing a request.
                    if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                    {
                        if(!await DisplayAlert("Camera access needed", "App needs Camera access enabled to work.", "ENABLE", "CANCEL"))
                            return false;
                    }

                    // If the result lacks the camera key, status keeps the value from the earlier
                    // check.
                    var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Camera });
                    //Best practice to always check that the key exists
                    if (results.ContainsKey(Permission.Camera))
                        status = results[Permission.Camera];
                }

                if (status == PermissionStatus.Granted)
                {
                    return true;
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert("Could not access Camera", "App needs Camera access to work. Go to Settings >> App to enable Camera access ", "GOT IT");
                    return false;
                }
            }
            catch (Exception e)
            {
                // The exception text becomes the alert title, and any failure counts as no
                // permission.
                await DisplayAlert(e.ToString(), "App needs Camera access to work. Go to Settings >> App to enable Camera access ", "GOT IT");
                return false;
            }

            // Reached only with status Unknown, which is treated as allowed.
            return true;
        }

        /// <summary>
        /// Setting this property both stores the result and reacts to it. DECODED and DEC003 open
        /// the result page; every other handled type shows a localized alert and resumes scanning.
        /// A type not listed in the switch is stored with no visible reaction.
        /// </summary>
        public DecodingResult decodingResult
        {
            get { return results; }
            set
            {
                results = value;
                //check what is the next activity to call accordingly to result type
                switch (results.getTypeResponse()) {
                    case TypeResponse.DECODED:
                        viewData();
                    break;

                    // DEC003 is treated like a successful decode and shows the data.
                    case TypeResponse.DEC003:
                        viewData();
                    break;

                    // DEC000 reuses the server error text.
                    case TypeResponse.DEC000:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ServerErrorIt);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ServerErrorEn);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            // Flipping the flag, rather than setting a fixed value, makes it
                            // change on every error, so each error triggers a refresh whatever the
                            // previous value was.
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                    break;

                    case TypeResponse.DEC001:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.Error001It);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.Error001En);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                    break;

                    case TypeResponse.DEC002:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.Error002It);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.Error002En);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                    break;

                    case TypeResponse.SERVER_ERROR:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ServerErrorIt);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ServerErrorEn);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                        break;

                    case TypeResponse.CLIENT_ERROR:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ClientErrorIt);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ClientErrorEn);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                        break;

                    case TypeResponse.CONNECTION_ERROR:
                        //show error message
                        if (language == "it")
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ConnectionErrorIt);
                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortAlert(Strings.ConnectionErrorEn);
                        }

                        //restart camera preview (so you don't have to go back and ask again for permission)
                        if (device != 1)
                        {
                            //restart camera preview and analyzing in standard camera and
                            cameraPage.setRunning(false);
                        }
                        else
                        {
                            cameraPageLive.RefreshValue = !cameraPageLive.RefreshValue;
                        }
                        break;
                }
            }
        }


        private void viewData()
        {
            // A result page is pushed only when the modal stack does not hold exactly two pages.
            // With the camera page as the single modal, the push brings the stack to two, so a
            // later result for the same scan does not stack a second result page on top.
            if (Navigation.ModalStack.Count != 2)
            {
                //for iPhone with notch
                if (device == 1)
                {
                    // The live-scan path marshals onto the main thread before touching the UI. It
                    // dismisses any alert still shown before the result page opens.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        DependencyService.Get<IMessage>().DisposeAlert();

                        await Navigation.PushModalAsync(new ResultPage(results));
                    });
                }
                else
                {
                        // This push is not awaited, so the setter returns before the result page
                        // is on screen.
                        Navigation.PushModalAsync(new ResultPage(results));
                }
            }
        }

        //delegate to call web services
        public async System.Threading.Tasks.Task<string> AnalyzeColorsAsync(int[][] res) => await _restService.GetDecodeDataAsync(Constants.UrlDecodeService, res, this);
        /// <summary>
        /// Both entry points send the colours to the same decode URL and pass this page as the
        /// receiver of the result.
        /// </summary>
        public async System.Threading.Tasks.Task<string> AnalyzeColorsIOSAsync(int[][] res) => await _restService.GetDecodeDataAsync(Constants.UrlDecodeService, res, this);
}
}
