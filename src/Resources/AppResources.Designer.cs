#pragma warning disable 1591

namespace Cyronex.Volunteers.Phone.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyronex.Volunteers.Phone.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _0_Schicht_1_2 {
            get {
                return ResourceManager.GetString("0_Schicht_1_2", resourceCulture);
            }
        }
        
        public static string Abbrechen {
            get {
                return ResourceManager.GetString("Abbrechen", resourceCulture);
            }
        }
        
        public static string Abmelden {
            get {
                return ResourceManager.GetString("Abmelden", resourceCulture);
            }
        }
        
        public static string Aktualisieren {
            get {
                return ResourceManager.GetString("Aktualisieren", resourceCulture);
            }
        }
        
        public static string Aktuell_hast_Du_keinen_Einsatz {
            get {
                return ResourceManager.GetString("Aktuell_hast_Du_keinen_Einsatz", resourceCulture);
            }
        }
        
        public static string Alle {
            get {
                return ResourceManager.GetString("Alle", resourceCulture);
            }
        }
        
        public static string Anrufen {
            get {
                return ResourceManager.GetString("Anrufen", resourceCulture);
            }
        }
        
        public static string Ansprechpartner {
            get {
                return ResourceManager.GetString("Ansprechpartner", resourceCulture);
            }
        }
        
        public static string Bitte_QR_Code_scannen {
            get {
                return ResourceManager.GetString("Bitte_QR_Code_scannen", resourceCulture);
            }
        }
        
        public static string Bitte_Volunteer_QR_Code_scannen {
            get {
                return ResourceManager.GetString("Bitte_Volunteer_QR_Code_scannen", resourceCulture);
            }
        }
        
        public static string Chat_EntryPlaceholder {
            get {
                return ResourceManager.GetString("Chat_EntryPlaceholder", resourceCulture);
            }
        }
        
        public static string Check_In {
            get {
                return ResourceManager.GetString("Check_In", resourceCulture);
            }
        }
        
        public static string Check_In_stornieren {
            get {
                return ResourceManager.GetString("Check_In_stornieren", resourceCulture);
            }
        }
        
        public static string Datenschutz {
            get {
                return ResourceManager.GetString("Datenschutz", resourceCulture);
            }
        }
        
        public static string Dein_Status {
            get {
                return ResourceManager.GetString("Dein_Status", resourceCulture);
            }
        }
        
        public static string Deutsch {
            get {
                return ResourceManager.GetString("Deutsch", resourceCulture);
            }
        }
        
        public static string Du_bist_heute_Schichtleiter {
            get {
                return ResourceManager.GetString("Du_bist_heute_Schichtleiter", resourceCulture);
            }
        }
        
        public static string Du_bist_noch_nicht_eingecheckt {
            get {
                return ResourceManager.GetString("Du_bist_noch_nicht_eingecheckt", resourceCulture);
            }
        }
        
        public static string Du_bist_noch_nicht_eingecheckt_Schichtleiter {
            get {
                return ResourceManager.GetString("Du_bist_noch_nicht_eingecheckt_Schichtleiter", resourceCulture);
            }
        }
        
        public static string Du_bist_noch_nicht_eingecheckt_Volunteer_Center {
            get {
                return ResourceManager.GetString("Du_bist_noch_nicht_eingecheckt_Volunteer_Center", resourceCulture);
            }
        }
        
        public static string Du_hast_am__0__Deinen_nächsten_Einsatz {
            get {
                return ResourceManager.GetString("Du_hast_am__0__Deinen_nächsten_Einsatz", resourceCulture);
            }
        }
        
        public static string Du_hast_am_0_um_1_Uhr_eingecheckt {
            get {
                return ResourceManager.GetString("Du_hast_am_0_um_1_Uhr_eingecheckt", resourceCulture);
            }
        }
        
        public static string Du_hast_eingecheckt {
            get {
                return ResourceManager.GetString("Du_hast_eingecheckt", resourceCulture);
            }
        }
        
        public static string Du_hast_gestern_um_0_Uhr_eingecheckt {
            get {
                return ResourceManager.GetString("Du_hast_gestern_um_0_Uhr_eingecheckt", resourceCulture);
            }
        }
        
        public static string Du_hast_heute_einen_Einsatz {
            get {
                return ResourceManager.GetString("Du_hast_heute_einen_Einsatz", resourceCulture);
            }
        }
        
        public static string Du_hast_heute_um_0_Uhr_eingecheckt {
            get {
                return ResourceManager.GetString("Du_hast_heute_um_0_Uhr_eingecheckt", resourceCulture);
            }
        }
        
        public static string Du_hast_morgen_einen_Einsatz {
            get {
                return ResourceManager.GetString("Du_hast_morgen_einen_Einsatz", resourceCulture);
            }
        }
        
        public static string Du_hast_noch_keine_Einsaetze {
            get {
                return ResourceManager.GetString("Du_hast_noch_keine_Einsaetze", resourceCulture);
            }
        }
        
        public static string Du_kannst_am_0_beim_Schichtleiter_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_am_0_beim_Schichtleiter_einchecken", resourceCulture);
            }
        }
        
        public static string Du_kannst_am_0_hier_per_App_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_am_0_hier_per_App_einchecken", resourceCulture);
            }
        }
        
        public static string Du_kannst_am_0_im_Volunteer_Center_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_am_0_im_Volunteer_Center_einchecken", resourceCulture);
            }
        }
        
        public static string Du_kannst_morgen_beim_Schichtleiter_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_morgen_beim_Schichtleiter_einchecken", resourceCulture);
            }
        }
        
        public static string Du_kannst_morgen_hier_per_App_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_morgen_hier_per_App_einchecken", resourceCulture);
            }
        }
        
        public static string Du_kannst_morgen_im_Volunteer_Center_einchecken {
            get {
                return ResourceManager.GetString("Du_kannst_morgen_im_Volunteer_Center_einchecken", resourceCulture);
            }
        }
        
        public static string Du_warst_zu_dieser_Schicht_nicht_eingecheckt {
            get {
                return ResourceManager.GetString("Du_warst_zu_dieser_Schicht_nicht_eingecheckt", resourceCulture);
            }
        }
        
        public static string Einen_Moment_bitte {
            get {
                return ResourceManager.GetString("Einen_Moment_bitte", resourceCulture);
            }
        }
        
        public static string Einsatz_Dein_Einsatz {
            get {
                return ResourceManager.GetString("Einsatz_Dein_Einsatz", resourceCulture);
            }
        }
        
        public static string Einsatz_Menu_QR_Code {
            get {
                return ResourceManager.GetString("Einsatz_Menu_QR_Code", resourceCulture);
            }
        }
        
        public static string Einsatz_Menu_Schicht_Team {
            get {
                return ResourceManager.GetString("Einsatz_Menu_Schicht_Team", resourceCulture);
            }
        }
        
        public static string Einsatz_Menu_Venue_anzeigen {
            get {
                return ResourceManager.GetString("Einsatz_Menu_Venue_anzeigen", resourceCulture);
            }
        }
        
        public static string Einsatz_Title {
            get {
                return ResourceManager.GetString("Einsatz_Title", resourceCulture);
            }
        }
        
        public static string Einsatz_Versehentlich_eingecheckt {
            get {
                return ResourceManager.GetString("Einsatz_Versehentlich_eingecheckt", resourceCulture);
            }
        }
        
        public static string EinsatzPage_Check_In_rueckgaengig_machen {
            get {
                return ResourceManager.GetString("EinsatzPage_Check_In_rueckgaengig_machen", resourceCulture);
            }
        }
        
        public static string Einsatzplan_als_PDF {
            get {
                return ResourceManager.GetString("Einsatzplan_als_PDF", resourceCulture);
            }
        }
        
        public static string Email_senden {
            get {
                return ResourceManager.GetString("Email_senden", resourceCulture);
            }
        }
        
        public static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }
        
        public static string Fachbereich {
            get {
                return ResourceManager.GetString("Fachbereich", resourceCulture);
            }
        }
        
        public static string Fehler_beim_oeffnen_der_Email_Anwendung {
            get {
                return ResourceManager.GetString("Fehler_beim_oeffnen_der_Email_Anwendung", resourceCulture);
            }
        }
        
        public static string Fehler_beim_oeffnen_der_SMS_Anwendung {
            get {
                return ResourceManager.GetString("Fehler_beim_oeffnen_der_SMS_Anwendung", resourceCulture);
            }
        }
        
        public static string Fehler_beim_Oeffnen_der_Telefon_Anwendung {
            get {
                return ResourceManager.GetString("Fehler_beim_Oeffnen_der_Telefon_Anwendung", resourceCulture);
            }
        }
        
        public static string Fragen_und_Antworten {
            get {
                return ResourceManager.GetString("Fragen_und_Antworten", resourceCulture);
            }
        }
        
        public static string Heute_keine_Schicht {
            get {
                return ResourceManager.GetString("Heute_keine_Schicht", resourceCulture);
            }
        }
        
        public static string Hinweis {
            get {
                return ResourceManager.GetString("Hinweis", resourceCulture);
            }
        }
        
        public static string Ja {
            get {
                return ResourceManager.GetString("Ja", resourceCulture);
            }
        }
        
        public static string Jobtitel {
            get {
                return ResourceManager.GetString("Jobtitel", resourceCulture);
            }
        }
        
        public static string Kartenansicht_der_Venues {
            get {
                return ResourceManager.GetString("Kartenansicht_der_Venues", resourceCulture);
            }
        }
        
        public static string Login_Button_Login {
            get {
                return ResourceManager.GetString("Login.Button.Login", resourceCulture);
            }
        }
        
        public static string Login_Button_ZugangsdatenAnfordern {
            get {
                return ResourceManager.GetString("Login.Button.ZugangsdatenAnfordern", resourceCulture);
            }
        }
        
        public static string Login_Caption {
            get {
                return ResourceManager.GetString("Login.Caption", resourceCulture);
            }
        }
        
        public static string Login_Faq {
            get {
                return ResourceManager.GetString("Login.Faq", resourceCulture);
            }
        }
        
        public static string Login_Label_ZugangsdatenAnfordern {
            get {
                return ResourceManager.GetString("Login.Label.ZugangsdatenAnfordern", resourceCulture);
            }
        }
        
        public static string Login_Nutzungsbedingungen {
            get {
                return ResourceManager.GetString("Login.Nutzungsbedingungen", resourceCulture);
            }
        }
        
        public static string Login_Ph_Email {
            get {
                return ResourceManager.GetString("Login.Ph.Email", resourceCulture);
            }
        }
        
        public static string Login_Ph_Password {
            get {
                return ResourceManager.GetString("Login.Ph.Password", resourceCulture);
            }
        }
        
        public static string Logout {
            get {
                return ResourceManager.GetString("Logout", resourceCulture);
            }
        }
        
        public static string MainPage_mnuLogout_Click_Moechtest_Du_Dich_wirklich_ausloggen {
            get {
                return ResourceManager.GetString("MainPage_mnuLogout_Click_Moechtest_Du_Dich_wirklich_ausloggen", resourceCulture);
            }
        }
        
        public static string MainPage_ShowLoginView_Anmeldung_am_System {
            get {
                return ResourceManager.GetString("MainPage_ShowLoginView_Anmeldung_am_System", resourceCulture);
            }
        }
        
        public static string MainPage_ShowPersonView_Meine_Events {
            get {
                return ResourceManager.GetString("MainPage_ShowPersonView_Meine_Events", resourceCulture);
            }
        }
        
        public static string Meine_Events {
            get {
                return ResourceManager.GetString("Meine_Events", resourceCulture);
            }
        }
        
        public static string Meine_Registrierung {
            get {
                return ResourceManager.GetString("Meine_Registrierung", resourceCulture);
            }
        }
        
        public static string Meine_Schichten {
            get {
                return ResourceManager.GetString("Meine_Schichten", resourceCulture);
            }
        }
        
        public static string Messenger {
            get {
                return ResourceManager.GetString("Messenger", resourceCulture);
            }
        }
        
        public static string Nachrichtentext {
            get {
                return ResourceManager.GetString("Nachrichtentext", resourceCulture);
            }
        }
        
        public static string Nachrichtentext_Plural {
            get {
                return ResourceManager.GetString("Nachrichtentext_Plural", resourceCulture);
            }
        }
        
        public static string Nein {
            get {
                return ResourceManager.GetString("Nein", resourceCulture);
            }
        }
        
        public static string Person_Bitte_Event_auswaehlen {
            get {
                return ResourceManager.GetString("Person_Bitte_Event_auswaehlen", resourceCulture);
            }
        }
        
        public static string QR_Code {
            get {
                return ResourceManager.GetString("QR_Code", resourceCulture);
            }
        }
        
        public static string Rueckfrage {
            get {
                return ResourceManager.GetString("Rueckfrage", resourceCulture);
            }
        }
        
        public static string Scanne_den_QR_Code_des_Volunteers {
            get {
                return ResourceManager.GetString("Scanne_den_QR_Code_des_Volunteers", resourceCulture);
            }
        }
        
        public static string Schicht {
            get {
                return ResourceManager.GetString("Schicht", resourceCulture);
            }
        }
        
        public static string Schichtleiter {
            get {
                return ResourceManager.GetString("Schichtleiter", resourceCulture);
            }
        }
        
        public static string Schichtleiter_an_diesem_Tag {
            get {
                return ResourceManager.GetString("Schichtleiter_an_diesem_Tag", resourceCulture);
            }
        }
        
        public static string Schichtplan {
            get {
                return ResourceManager.GetString("Schichtplan", resourceCulture);
            }
        }
        
        public static string SMS_senden {
            get {
                return ResourceManager.GetString("SMS_senden", resourceCulture);
            }
        }
        
        public static string Startseite {
            get {
                return ResourceManager.GetString("Startseite", resourceCulture);
            }
        }
        
        public static string Status_Absage {
            get {
                return ResourceManager.GetString("Status_Absage", resourceCulture);
            }
        }
        
        public static string Status_Ausstehend {
            get {
                return ResourceManager.GetString("Status_Ausstehend", resourceCulture);
            }
        }
        
        public static string Status_Storno {
            get {
                return ResourceManager.GetString("Status_Storno", resourceCulture);
            }
        }
        
        public static string Status_Warteliste {
            get {
                return ResourceManager.GetString("Status_Warteliste", resourceCulture);
            }
        }
        
        public static string Status_Zusage {
            get {
                return ResourceManager.GetString("Status_Zusage", resourceCulture);
            }
        }
        
        public static string Uhr {
            get {
                return ResourceManager.GetString("Uhr", resourceCulture);
            }
        }
        
        public static string Volunteer_Check_In {
            get {
                return ResourceManager.GetString("Volunteer_Check_In", resourceCulture);
            }
        }
        
        public static string Volunteer_hat_schon_eingecheckt {
            get {
                return ResourceManager.GetString("Volunteer_hat_schon_eingecheckt", resourceCulture);
            }
        }
        
        public static string Volunteer_Menu_Meine_Registrierung {
            get {
                return ResourceManager.GetString("Volunteer_Menu_Meine_Registrierung", resourceCulture);
            }
        }
        
        public static string Volunteer_Qr_Code {
            get {
                return ResourceManager.GetString("Volunteer_Qr_Code", resourceCulture);
            }
        }
        
        public static string Volunteer_Team {
            get {
                return ResourceManager.GetString("Volunteer_Team", resourceCulture);
            }
        }
        
        public static string Volunteer_Titel {
            get {
                return ResourceManager.GetString("Volunteer_Titel", resourceCulture);
            }
        }
        
        public static string Volunteerhandbuch {
            get {
                return ResourceManager.GetString("Volunteerhandbuch", resourceCulture);
            }
        }
        
        public static string Volunteers {
            get {
                return ResourceManager.GetString("Volunteers", resourceCulture);
            }
        }
        
        public static string Volunteers_einchecken {
            get {
                return ResourceManager.GetString("Volunteers_einchecken", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
