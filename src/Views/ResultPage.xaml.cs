using DralaDex.CDM;
using System;
using DralaDex.ServerConnector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Net;
using System.Globalization;
using System.Diagnostics;


namespace DralaDex.Views
{
    /* Main ResultPage Page. It will contain the results of the scanning/import session*/
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultPage : ContentPage
    {
        /* The result of the CDM decoding Process*/
        private CdmDecoded cdm;
        /// <summary>
        /// This is kept for the page's whole lifetime because the tap handlers read the maker mail
        /// and website from it when they are tapped.
        /// </summary>
        private DecodingResult decodingResult;
        /* Constructor with the result of the cdm decoding process*/
        public ResultPage(DecodingResult results)
        {
            //Closing the Scanning Camera. Otherwise it will remain on
            DependencyService.Get<CrossDevice>().CloseCamera();
            decodingResult = results;
            // cdm is read before InitializeComponent, but the named XAML elements only exist after
            // it, so SetResultPageLayout and SetDetail must stay below that call.
            cdm = results.getCdmDecoded();
            InitializeComponent();
            SetResultPageLayout();

            /*  If the cdm has been decoded
             *  we update the XAML
             */
            if (cdm != null)
            {
                // When the code was not decoded, the page keeps only the localized titles and the
                // close button; the detail labels stay empty and the picture falls back to the
                // XAML binding.
                SetDetail();
            }

            /*  We define the action done 
             *  when clicking on the close button*/
            close.Clicked += async (sender, args) =>
            {
                //Reopening the Scanning camera
                DependencyService.Get<CrossDevice>().ReopenCamera();
                // The camera is reopened before the modal pops, so the scanner is live again when
                // it comes back into view.
                await Navigation.PopModalAsync();
            };
        }

        /*  Function that sets the information about the product
         *  into the correct field*/
        private void SetDetail()
        {            
            // The label strings read below are only available after this call, so it has to come
            // before any getProductInfoString or getWebsiteString call.
            decodingResult.generateStrings();

            if (decodingResult.getCdmDecoded().getDemoVersion())
            {
                // The label stays hidden from the XAML default unless the decoded code is a demo
                // one.
                isDemoCdm.IsVisible = true;
            }

            //  The path where we need to search for the image
            string path = Constants.UrlImageProducts + decodingResult.getCdmDecoded().getMakerId().ToString() +"/"+decodingResult.getCdmDecoded().getProductCode()+".png";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(path);
            request.Credentials = CredentialCache.DefaultCredentials;
            // A HEAD request only checks whether the picture exists without downloading it; the
            // picture itself is then loaded by the Image control.
            request.Method = "HEAD";
            /*  Trying to search for a Product image from DB
             *  If the request fails because there is not the image
             *  the product image is hidden*/
            // The request is awaited on the UI thread, so the page shows up at once and the picture
            // is shown or hidden when the server answers.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    //Image will be taken from DB
                    (await request.GetResponseAsync()).Dispose();
                    // Any failure of the HEAD request, such as a 404, no network or a timeout, lands
                    // in the catch and hides the picture, so a missing picture never stops the page.
                    image.Source = new UriImageSource
                    {
                        Uri = new Uri(path),
                        CachingEnabled = false
                    };
                    image.IsVisible = true;
                }
                catch
                {
                    //Product image is hidden
                    image.IsVisible = false;
                }
            });


            /*  From CdmData we extract the different strings
             *  used for the displaying Process.
             *  Android Version: Presents the information as follows
             *  ProdLabel: ProdValue
             *  Ios Version: Presents the information as follows
             *  -ProdLabel: ProdValue
            */
            if (Device.RuntimePlatform == "iOS"){
                //  Iphone Version
                product.Text = decodingResult.getProductInfoStringiOS();
            }else{
                //  Android Version
                product.Text = decodingResult.getProductInfoStringAndroid();
            }

            //  Producer related decoded information            
            producer.Text = decodingResult.getProducerInfoString();

            /* WEBSITE*/
            /* Hyperlink: Adding the information about the website Of the Maker*/
            website.Text = decodingResult.getWebsiteString() + decodingResult.getCdmDecoded().getMakerWebSite() + System.Environment.NewLine;
            /* Event Handler: Adding the onClick Event on the label of the website*/
            website.GestureRecognizers.Add(
                                    new TapGestureRecognizer
                                    {
                                        Command = new Command(() => OnLabelWebsiteClicked())
                                    }
                                );

                    /* Mail*/
            /* Hyperlink: Adding the information about the mail Of the Maker*/
            mail.Text = "Mail: " + decodingResult.getCdmDecoded().getMakerMail() + System.Environment.NewLine;
            /* Event Handler: Adding the onClick Event on the label of the mail*/
            mail.GestureRecognizers.Add(
                                    new TapGestureRecognizer
                                    {
                                        Command = new Command(() => OnLabelMailClicked()),
                                    }
                                );
        }



        /*  Event handler: calls the native application of mail
         *                 and fills it with the mandatory fields*/
        private void OnLabelMailClicked(){
            //  Getting the email of the Maker
            string address = decodingResult.getCdmDecoded().getMakerMail();
            //  Filling the right fields to launch the correct action to "mailto:" + address
            Launcher.OpenAsync(new Uri("mailto:" + address));
        }

        /*  Event handler: calls the native application of internet
         *                 and fills it with the website of the Maker*/
        private void OnLabelWebsiteClicked(){
            //  Filling the right URI
            Launcher.OpenAsync(new Uri("https://"+ decodingResult.getCdmDecoded().getMakerWebSite()));
        }



        private void SetResultPageLayout()
        {
            // The value is compared with TypeDevice.TABLET in ResizeComponent.
            int device = DependencyService.Get<CrossDevice>().GetDevice();
            ResizeComponent(device);

            // Set language of xaml
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "it")
            {
                // Only an Italian UI culture gets the It strings; every other language falls back
                // to English.
                isDemoCdm.Text = Strings.ResourceManager.GetString("DemoLabelIt");
                product_title.Text = Strings.ResourceManager.GetString("InfoProductIt");
                producer_title.Text = Strings.ResourceManager.GetString("InfoProducerIt");
                close.Text = Strings.ResourceManager.GetString("BtnCloseIt");
            }
            else
            {
                isDemoCdm.Text = Strings.ResourceManager.GetString("DemoLabelEn");
                product_title.Text = Strings.ResourceManager.GetString("InfoProductEn");
                producer_title.Text = Strings.ResourceManager.GetString("InfoProducerEn");
                close.Text = Strings.ResourceManager.GetString("BtnCloseEn");
            }
        }

        /// <summary>
        /// The logo height is a share of the display height reported by Xamarin.Essentials: 10% on
        /// a tablet and 6% otherwise, so a height of 2000 gives 200 or 120.
        /// </summary>
        private void ResizeComponent(int device)
        {
            //  Xamarin.Essentials calculating the height of the display
            int height = (int)DeviceDisplay.MainDisplayInfo.Height;
            //  Resizing the HEIGHT of the LOGO IMAGE on tablet
            if (device == (int)TypeDevice.TABLET)
                img_logo.HeightRequest = height *0.1;
            else
                img_logo.HeightRequest = height *0.06;
        }
    }
}
