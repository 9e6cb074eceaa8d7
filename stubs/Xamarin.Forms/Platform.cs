// Stand-in for the phone: runs the app on one thread, takes typed lines as taps and text, and shows the page on top as text.
using System.Collections.Concurrent;

namespace Xamarin.Forms
{
    public class Platform : SynchronizationContext
    {
        internal static Platform Active;
        internal TaskCompletionSource<bool> Answer;
        internal string Alert;
        readonly BlockingCollection<Action> work = new();
        readonly List<Page> pages = new();
        int running;

        public Platform(Application app)
        {
            pages.Add(app.MainPage);
            Run(app.MainPage.Appear);
        }

        Page Shown => pages[^1] is TabbedPage tabs ? tabs.CurrentPage : pages[^1];

        public override void Post(SendOrPostCallback callback, object state) => work.Add(() => callback(state));

        public override void OperationStarted() => running++;

        public override void OperationCompleted() => running--;

        /// <summary>
        /// Adds the page on top, calls its OnAppearing at once and returns a finished task, with
        /// none of the animation Xamarin.Forms shows by default.
        /// </summary>
        public Task PushModalAsync(Page page)
        {
            pages.Add(page);
            page.Appear();
            return Task.CompletedTask;
        }

        public Task PopModalAsync()
        {
            pages.RemoveAt(pages.Count - 1);
            pages[^1].Appear();
            return Task.CompletedTask;
        }

        public string Send(string line) => Run(() =>
        {
            var words = line.Split(' ', 2);
            var view = Shown.Views.GetValueOrDefault(words[0]);
            var list = Shown.Views.Values.OfType<ListView>().FirstOrDefault();
            if (Alert != null)
            {
                if (line == "y" || line == "n")
                {
                    Alert = null;
                    Answer.SetResult(line == "y");
                }
            }
            else if (line == "refresh")
            {
                list.Refreshing(list, EventArgs.Empty);
            }
            else if (words[0] == "tab" && pages[^1] is TabbedPage tabs)
            {
                tabs.CurrentPage = tabs.Children[int.Parse(words[1]) - 1];
                tabs.Appear();
            }
            else if (int.TryParse(words[0], out var n))
            {
                var item = list.Items[n - 1];
                if (words.Length > 1)
                {
                    var action = list.Cell(item).ContextActions[int.Parse(words[1]) - 1];
                    action.Clicked(action, EventArgs.Empty);
                }
                else
                {
                    list.ItemSelected(list, new(item));
                }
            }
            else if (view is Entry entry)
            {
                entry.Text = words.ElementAtOrDefault(1);
            }
            else if (view is Button { IsEnabled: true } button)
            {
                button.Clicked(button, EventArgs.Empty);
            }
        });

        string Run(Action action)
        {
            Active = this;
            SetSynchronizationContext(this);
            action();
            while (running > 0 && Alert == null)
            {
                work.Take()();
            }
            var screen = new List<string> { "== " + Shown.Title };
            foreach (var (name, view) in Shown.Views)
            {
                if (view is Label { IsVisible: true } label)
                {
                    screen.Add($"{name}: {label.Text}");
                }
                else if (view is ListView list)
                {
                    screen.AddRange(list.Items.Select(list.Cell).Select((cell, i) => $"{i + 1}. {cell.Text} | {cell.Detail}"));
                }
            }
            return string.Join("\n", screen.Append(Alert).OfType<string>());
        }
    }
}
