/*
 * Code-behind for the main window, which builds the window from its XAML in the constructor; the
 * tab selection, button click and text-change handlers it declares have empty bodies, so those
 * events change no state here.
 */
using NorbeTro.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace PostalMate_Extractor.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
        }
    }
}
