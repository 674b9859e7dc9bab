/*
 * Menu control whose button puts a new AddSentence UserControl1 into border1, replacing whatever
 * the border held before.
 */
using System.Windows.Controls;

namespace WpfAppTest.Pages
{
    public partial class MenuControl : UserControl
    {
        public MenuControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            border1.Child = new CustomizeSentence.AddSentence.UserControl1();
        }
    }
}
