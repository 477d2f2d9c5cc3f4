/*
 * Holds the news list for binding and raises a change notification whenever the whole list is
 * replaced.
 */
using Cyronex.Volunteers.Phone.Models;
using Cyronex.Wpf;

namespace Cyronex.Volunteers.Phone
{
    public class NewsViewModel : NotificationBase
    {
        private List<News> news;
        public List<News> News
        {
            get => news;
            set
            {
                news = value;
                NotifyPropertyChanged(nameof(News));
            }
        }

    }
}
