using Microsoft.Maui.Controls;
using System;

namespace Cyronex.Volunteers.Phone
{
    [global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("App.xaml")]
    public partial class App : global::Microsoft.Maui.Controls.Application
    {
        public static string Veranstaltung { get; set; }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
        private void InitializeComponent()
        {
            #pragma warning disable

            global::Microsoft.Maui.Controls.ResourceDictionary colorsDictionary = new global::Microsoft.Maui.Controls.ResourceDictionary();
            global::Microsoft.Maui.Controls.ResourceDictionary stylesDictionary = new global::Microsoft.Maui.Controls.ResourceDictionary();
            global::Microsoft.Maui.Controls.ResourceDictionary norlaniaDictionary = new global::Microsoft.Maui.Controls.ResourceDictionary();
            global::Microsoft.Maui.Controls.ResourceDictionary appDictionary = new global::Microsoft.Maui.Controls.ResourceDictionary();           
            var __nameScope = global::Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this) ?? new global::Microsoft.Maui.Controls.Internals.NameScope();
            global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(this, __nameScope);

            Resources = appDictionary;

            #nullable enable
            global::Microsoft.Maui.Controls.Xaml.ResourceDictionaryHelpers.LoadFromSource(colorsDictionary, new global::System.Uri("Resources/Styles/Colors.xaml;assembly=de.norlania.phone", global::System.UriKind.RelativeOrAbsolute), "Resources/Styles/Colors.xaml", typeof(global::Cyronex.Volunteers.Phone.App).Assembly, new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(9, 37));
            appDictionary.MergedDictionaries.Add(colorsDictionary);

            #nullable enable
            global::Microsoft.Maui.Controls.Xaml.ResourceDictionaryHelpers.LoadFromSource(stylesDictionary, new global::System.Uri("Resources/Styles/Styles.xaml;assembly=de.norlania.phone", global::System.UriKind.RelativeOrAbsolute), "Resources/Styles/Styles.xaml", typeof(global::Cyronex.Volunteers.Phone.App).Assembly, new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(10, 37));
            appDictionary.MergedDictionaries.Add(stylesDictionary);

            #nullable enable
            global::Microsoft.Maui.Controls.Xaml.ResourceDictionaryHelpers.LoadFromSource(norlaniaDictionary, new global::System.Uri("Resources/Styles/Norlania.xaml;assembly=de.norlania.phone", global::System.UriKind.RelativeOrAbsolute), "Resources/Styles/Norlania.xaml", typeof(global::Cyronex.Volunteers.Phone.App).Assembly, new global::Microsoft.Maui.Controls.Xaml.XmlLineInfo(11, 37));
            appDictionary.MergedDictionaries.Add(norlaniaDictionary);
            Resources = appDictionary;
            #pragma warning restore
            }
        }
}
