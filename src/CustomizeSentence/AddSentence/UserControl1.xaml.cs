/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML content.
 */
using System.Windows.Controls;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
            
        }
    }
}
