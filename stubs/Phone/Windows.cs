// Stands in for the phone's Silverlight runtime: System.Windows, with the XAML loading behind
// Application.LoadComponent.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Apply(component, XamlLoader.Load(component.GetType().Assembly, resourceLocator), component);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        /// <summary>
        /// GotFocus is never raised here, whereas Silverlight raises it when the element receives
        /// focus.
        /// </summary>
        public event RoutedEventHandler GotFocus;
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// Setting this shows no counter here, unlike the phone, which draws frame-rate counters on
        /// screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
