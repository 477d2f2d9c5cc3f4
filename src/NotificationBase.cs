using System.ComponentModel;

namespace Cyronex.Wpf
{
    /// <summary>
    /// Base of the view models and models: raises PropertyChanged for the bindings.
    /// </summary>
    public abstract class NotificationBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
