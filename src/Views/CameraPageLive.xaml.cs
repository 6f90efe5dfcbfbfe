/*
 * Defines a bare page type with one two-way bindable Refresh flag, read and written through
 * RefreshValue; the page sets no content and its constructor does nothing.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace DralaDex.Views
{
    public class CameraPageLive : Page, INotifyPropertyChanged
    {
        public static BindableProperty Refresh =
            BindableProperty.Create("Refresh", typeof(bool), typeof(CameraPageLive), false, BindingMode.TwoWay);

        public bool RefreshValue
        {
            get => (bool)GetValue(Refresh);
            set => SetValue(Refresh, value);
        }

        public CameraPageLive()
        {
            
        }
    }
}
