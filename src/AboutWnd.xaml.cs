/*
 * Window whose code-behind only builds its XAML content and closes itself when button1 is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace BogheApp
{
    /// <summary>
    /// Interaction logic for AboutWnd.xaml
    /// </summary>
    public partial class AboutWnd : Window
    {
        public AboutWnd()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
