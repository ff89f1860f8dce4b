// Stands in for the phone's Silverlight controls: System.Windows.Controls.
using System.Collections.Generic;

namespace System.Windows.Controls
{
    /// <summary>
    /// Unlike Silverlight's Grid, this one has no row or column definitions.
    /// </summary>
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class HyperlinkButton : Button
    {
    }
}
