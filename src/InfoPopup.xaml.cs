/*
 * Shows a popup whose image is the Italian info picture when the language code is exactly "it",
 * and the English picture for any other value, including null.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DralaDex
{
    public partial class InfoPopup : PopupPage
    {
        public InfoPopup(string language)
        {
            InitializeComponent();

            if (language == "it")
            {
                popup.Source = "info_image_ita.png";
            }
            else
            {
                popup.Source = "info_image_en.png";
            }
        }
    }
}
