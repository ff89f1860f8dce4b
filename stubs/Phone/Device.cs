// Stands in for the phone itself: its screen and touch as text lines, its Back key and its one UI
// thread, on which the commands and the DispatcherTimer ticks run.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
    public static class Device
    {
        /// <summary>
        /// Raises Launching, navigates the frame to the start page, then runs one command a line,
        /// printing the screen after each command and after a tick that changed it. End of input,
        /// or Back on the first page, raises Closing. Returns the exit code.
        /// </summary>
        public static int Run(Application app, PhoneApplicationFrame frame, Uri startPage, TextReader input, TextWriter output)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = input.ReadLine()) != null;)
                    lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            string shown = null;
            void Show(bool always)
            {
                var screen = string.Concat(Visible(app.RootVisual).Select(Line));
                if (always || screen != shown)
                    output.Write((shown = screen) + "----\n");
                output.Flush();
            }

            // An exception that a handler lets out goes to Application.UnhandledException; left
            // unhandled, it ends the app.
            bool Dispatch(Action action)
            {
                try
                {
                    action();
                    return true;
                }
                catch (Exception exception)
                {
                    var e = new ApplicationUnhandledExceptionEventArgs(exception.GetBaseException());
                    app.OnUnhandledException(e);
                    if (!e.Handled)
                        output.WriteLine("Unhandled exception: " + e.ExceptionObject.GetType() + ": " + e.ExceptionObject.Message);
                    return e.Handled;
                }
            }

            var services = app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>();
            if (!Dispatch(() =>
            {
                foreach (var service in services)
                    service.OnLaunching();
                frame.Navigate(startPage);
            }))
                return 1;
            Show(true);
            while (true)
            {
                var wait = 0;
                if (!Dispatch(() => wait = DispatcherTimer.TickDue()))
                    return 1;
                Show(false);
                if (lines.TryTake(out var line, wait))
                {
                    if (line == "back" && !frame.CanGoBack)
                        break;
                    Action action;
                    try
                    {
                        action = Command(Visible(app.RootVisual), frame, line);
                    }
                    catch (FormatException e)
                    {
                        output.WriteLine(e.Message);
                        continue;
                    }
                    if (!Dispatch(action))
                        return 1;
                    Show(true);
                }
                else if (lines.IsCompleted)
                    break;
            }
            return Dispatch(() =>
            {
                foreach (var service in services)
                    service.OnClosing();
            }) ? 0 : 1;
        }

        /// <summary>
        /// What the user's command does to what the screen shows.
        /// </summary>
        private static Action Command(IEnumerable<object> screen, PhoneApplicationFrame frame, string line)
        {
            var words = line.Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : "";
            var parts = argument.Split(' ', 2);
            var text = parts.Length > 1 ? parts[1] : "";
            T Find<T>(Func<T, bool> shows) => screen.OfType<T>().FirstOrDefault(shows)
                ?? throw new FormatException("Nothing on the screen for: " + line);
            switch (words[0])
            {
                case "tap":
                    return Find<Button>(b => Convert.ToString(b.Content) == argument).OnClick;
                case "menu":
                    return Find<ApplicationBarMenuItem>(i => i.Text == argument).OnClick;
                case "type":
                    var textBox = Find<TextBox>(t => t.Name == parts[0]);
                    return () => textBox.Text = text;
                case "pick":
                    var picker = Find<DatePicker>(d => d.Name == parts[0]);
                    var date = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return () => picker.Value = date;
                case "back":
                    return frame.GoBack;
            }
            throw new FormatException("Unknown command: " + line);
        }

        /// <summary>
        /// The visible elements in screen order, the page's menu items last.
        /// </summary>
        private static IEnumerable<object> Visible(object element)
        {
            if (element == null || element is UIElement { Visibility: Visibility.Collapsed })
                yield break;
            yield return element;
            var children = element switch
            {
                Panel panel => panel.Children,
                ContentControl control and not Button => new[] { control.Content },
                _ => Enumerable.Empty<object>()
            };
            foreach (var child in children)
                foreach (var visible in Visible(child))
                    yield return visible;
            if (element is PhoneApplicationPage { ApplicationBar: { IsVisible: true, IsMenuEnabled: true } bar })
                foreach (var item in bar.MenuItems)
                    yield return item;
        }

        private static string Line(object element) => element switch
        {
            TextBlock t => t.Text + "\n",
            TextBox t => t.Name + ": " + t.Text + "\n",
            DatePicker d => d.Name + ": " + d.Value?.ToString("yyyy-MM-dd") + "\n",
            Button b => "[" + b.Content + "]\n",
            ApplicationBarMenuItem i => "menu: " + i.Text + "\n",
            _ => ""
        };
    }
}
