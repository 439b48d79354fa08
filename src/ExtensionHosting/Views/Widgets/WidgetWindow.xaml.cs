/*
 * Widget window code-behind; the constructor only loads the window's XAML.
 */
using System.Windows;

namespace ExtensionHosting.Views.Widgets
{
    public partial class WidgetWindow : Window
    {
        public WidgetWindow() => InitializeComponent();
    }
}
