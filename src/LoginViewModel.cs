/*
 * View model for the login form: it holds the typed email and password, an error text, the chosen
 * language and the localized captions. Editing either field clears the error, and
 * LanguageNotification makes bound captions read AppResources again after the language changes.
 */
using Cyronex.Volunteers.Phone.Resources;
using Cyronex.Wpf;
using System.Collections.Generic;

namespace Cyronex.Volunteers.Phone
{
    public class LoginViewModel:NotificationBase
    {
        string email;
        string password;
        string errorMessage;
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
                // The backing field is cleared directly, so the ErrorMessage notification is
                // raised by hand below; a shown error disappears as soon as the user types.
                errorMessage = "";
                NotifyPropertyChanged(nameof(Email));
                NotifyPropertyChanged(nameof(ErrorMessage));
            }
        }
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                errorMessage = "";
                NotifyPropertyChanged(nameof(Password));
                NotifyPropertyChanged(nameof(ErrorMessage));
            }
        }
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                NotifyPropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// Raises no change notification, so a value set from code is not pushed to the view.
        /// </summary>
        public string Language { get; set; }
        public List<string> LanguageItemsSource
        {
            get
            {
                // A new list is built on every read; the entries are culture names.
                return new List<string>() { "de-DE", "en-US" }; 
            }
        }

        #region Resources
        /// <summary>
        /// Each caption reads AppResources on every get, so it shows the current culture only when
        /// a notification makes the view read it again.
        /// </summary>
        public string Titel
        {
            get { return AppResources.MainPage_ShowLoginView_Anmeldung_am_System; }
        }
        public string Login_Caption
        {
            get { return AppResources.Login_Caption; }
        }
        public string Login_Ph_Email
        {
            get { return AppResources.Login_Ph_Email; }
        }

        public string Login_Ph_Password
        {
            get { return AppResources.Login_Ph_Password;}
        }

        public string Login_Button_Login
        {
            get
            {
                return AppResources.Login_Button_Login;
            }
        }
        public string Login_Label_ZugangsdatenAnfordern
        {
            get { return AppResources.Login_Label_ZugangsdatenAnfordern; }
        }

        public string Login_Button_ZugangsdatenAnfordern
        {
            get { return AppResources.Login_Button_ZugangsdatenAnfordern; }
        }

        public string Login_Faq
        {
            get
            {
                return AppResources.Login_Faq;
            }
        }

        #region Login_Nutzungsbedingungen

        public string Login_Nutzungsbedingungen
        {
            get { return AppResources.Login_Nutzungsbedingungen; }
        }

        #endregion

        /// <summary>
        /// Re-raises every caption in this region; a caption property added above must also be
        /// listed here, or its text stays in the old language.
        /// </summary>
        public void LanguageNotification()
        {
            NotifyPropertyChanged(nameof(Titel));
            NotifyPropertyChanged(nameof(Login_Caption));
            NotifyPropertyChanged(nameof(Login_Ph_Email));
            NotifyPropertyChanged(nameof(Login_Ph_Password));
            NotifyPropertyChanged(nameof(Login_Button_Login));
            NotifyPropertyChanged(nameof(Login_Label_ZugangsdatenAnfordern));
            NotifyPropertyChanged(nameof(Login_Button_ZugangsdatenAnfordern));
            NotifyPropertyChanged(nameof(Login_Faq));
            NotifyPropertyChanged(nameof(Login_Nutzungsbedingungen));
        }

        #endregion
    }
}
