/*
 * Supplies Telerik controls with strings and overrides only the chat entry placeholder, which is
 * German when the signed-in language is de-DE and English otherwise. Every other key goes to the
 * base manager.
 */
using System;
using System.Text;
using Cyronex.Volunteers.Phone;
using Telerik.Maui;

namespace Cyronex.Volunteers.Phone
{
    public class CustomTelerikLocalizationManager : TelerikLocalizationManager
    {
        public override string GetString(string key)
        {
            // Return custom localized string here
            if (key == "Chat_EntryPlaceholder")
            {
                // Requires App.LoginInfo to have been set by a successful Helper.TryLogin before
                // the chat control asks for this key.
                if (App.LoginInfo.Language == "de-DE")
                {
                    return "Schreibe eine Nachricht...";
                }
                return "Type a message...";
            }
            return base.GetString(key);
        }
    }
}
