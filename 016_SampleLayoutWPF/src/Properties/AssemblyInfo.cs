using System.Windows;

// Generic.xaml (GroupBoxAdv's default style) lives in this assembly; there are no per-theme dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
