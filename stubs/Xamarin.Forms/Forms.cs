// Stand-in for Xamarin.Forms: the pages and views that the app calls, built from each page's embedded XAML; nothing is drawn.
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms
{
    public class Application
    {
        public Page MainPage;
    }

    public class Page
    {
        public string Title;
        internal Dictionary<string, object> Views = new();
        /// <summary>
        /// Navigation is the Platform running the app, the same object for every page, not a
        /// per-page INavigation as in Xamarin.Forms.
        /// </summary>
        public Platform Navigation => Platform.Active;

        protected virtual void OnAppearing() { }

        internal void Appear() => OnAppearing();

        public Task DisplayAlert(string title, string message, string cancel) => DisplayAlert(title, message, null, cancel);

        /// <summary>
        /// No dialog is shown: the text is stored in Platform.Alert, and the task completes only
        /// when a y or n line is sent. Xamarin.Forms would display a native alert instead.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            Navigation.Alert = $"!! {title} | {message} | {accept} | {cancel}";
            return (Navigation.Answer = new()).Task;
        }

        protected void InitializeComponent() => Load(XElement.Load(GetType().Assembly.GetManifestResourceStream(GetType().Name + ".xaml")), this, null);

        object Load(XElement element, object view, object item)
        {
            foreach (var a in element.Attributes())
            {
                if (a.Name.LocalName == "Name")
                {
                    GetType().GetField(a.Value, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, view);
                    Views[a.Value] = view;
                }
                else if (view.GetType().GetField(a.Name.LocalName) is { } f)
                {
                    f.SetValue(view, typeof(Delegate).IsAssignableFrom(f.FieldType) ? Delegate.CreateDelegate(f.FieldType, this, a.Value)
                        : Convert.ChangeType(a.Value.StartsWith("{Binding ") ? item?.GetType().GetProperty(a.Value[9..^1]).GetValue(item) : a.Value, f.FieldType));
                }
            }
            if (view is ListView list)
            {
                var cell = element.Descendants().First(d => d.Name.LocalName == nameof(ImageCell));
                list.Cell = i => (ImageCell)Load(cell, new ImageCell(), i);
                return view;
            }
            foreach (var child in element.Elements())
            {
                var type = typeof(Page).Assembly.GetType("Xamarin.Forms." + child.Name.LocalName);
                if (Load(child, type == null ? view : Activator.CreateInstance(type), item) is MenuItem m && view is ImageCell c)
                {
                    c.ContextActions.Add(m);
                }
            }
            return view;
        }
    }

    public class ContentPage : Page { }

    public class TabbedPage : Page
    {
        public List<Page> Children = new();
        public Page CurrentPage;

        protected override void OnAppearing() => (CurrentPage ??= Children[0]).Appear();
    }

    public class Label
    {
        public string Text;
        public bool IsVisible = true;
    }

    public class Entry : Label { }

    public class MenuItem
    {
        public object CommandParameter;
        public EventHandler Clicked;
    }

    public class Button : MenuItem
    {
        public bool IsEnabled = true;
    }

    public class ActivityIndicator
    {
        public bool IsRunning;
    }

    public class ImageCell
    {
        public string Text, Detail;
        public List<MenuItem> ContextActions = new();
    }

    public class ListView
    {
        public object BindingContext, SelectedItem;
        public bool IsRefreshing;
        public EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public EventHandler Refreshing;
        internal Func<object, ImageCell> Cell;
        internal List<object> Items => BindingContext is IEnumerable items ? items.Cast<object>().ToList() : new();
    }

    public class SelectedItemChangedEventArgs(object selectedItem) : EventArgs
    {
        public object SelectedItem => selectedItem;
    }

    public static class Device
    {
        /// <summary>
        /// Fixed to Android in this stub; Xamarin.Forms reports the platform the app runs on.
        /// </summary>
        public static string RuntimePlatform => "Android";
    }
}

namespace Xamarin.Forms.Xaml
{
    public enum XamlCompilationOptions { Compile }

    public class XamlCompilationAttribute(XamlCompilationOptions options) : Attribute { }
}
