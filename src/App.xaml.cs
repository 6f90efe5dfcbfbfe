/*
 * Starts the app with a navigation stack whose root is MainPage, so later pages can be pushed on
 * top; the start, sleep and resume hooks do nothing.
 */
using DralaDex.Views;
using Xamarin.Forms;

namespace DralaDex
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new MainPage());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
