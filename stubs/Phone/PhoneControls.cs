// Stands in for the phone's Microsoft.Phone.Controls: its page and frame, and the Phone Toolkit's
// DatePicker.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Xaml;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Unlike the phone's page, this one has no OnNavigatedTo or OnNavigatedFrom to override.
    /// </summary>
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public ApplicationBar ApplicationBar { get; set; }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<object> backStack = new Stack<object>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal bool CanGoBack => backStack.Count > 0;

        /// <summary>
        /// Creates the page whose x:Class the embedded .xaml names and shows it, keeping the page
        /// it leaves for GoBack.
        /// </summary>
        public bool Navigate(Uri source)
        {
            // Here the page is created and shown before Navigate returns; on the phone, navigation
            // completes asynchronously.
            var assembly = Application.Current.GetType().Assembly;
            var xaml = XamlLoader.Load(assembly, source);
            if (xaml == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                throw new InvalidOperationException("No page was found at " + source);
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)xaml.Attribute(XamlNames.X + "Class")));
            page.NavigationService = new NavigationService(this);
            if (Content != null)
                backStack.Push(Content);
            Show(page);
            return true;
        }

        public void GoBack() => Show(backStack.Pop());

        private void Show(object page)
        {
            Content = page;
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }

    public class DatePicker : FrameworkElement
    {
        public DateTime? Value { get; set; }
    }
}
