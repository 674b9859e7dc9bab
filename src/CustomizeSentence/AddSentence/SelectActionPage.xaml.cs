/*
 * Lets the user pick an action description for the new sentence from a combo box filled from the
 * descr_comments table. The expanders show the selected applications and
 * PageTypeSentennce.complSent from the earlier steps. Each selection is stored in the static
 * actionName, which PageTypeSentence2 displays. Next opens AddSntValidationPage only once an item
 * is selected, and Back opens PageTypeSentennce.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using MySql.Data.MySqlClient;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for SelectActionPage.xaml
    /// </summary>

    public partial class SelectActionPage : Page
    {
         public SelectActionPage()
        {
            InitializeComponent();
            
            progressBar1.Value = 55;

            expander1.IsExpanded = true;
            if (ApplicationPage.selectedApps.Count > 1)
            {
                // With selectedApps ["Mail", "Browser"] the expander shows "Mail, ..."; with a
                // single app it shows only that name.
                expander1.Content = ApplicationPage.selectedApps[0]+", ...";
            }
            else
            {
                expander1.Content = ApplicationPage.selectedApps[0];
            }

            expander2.IsExpanded = true;
            expander2.Content = PageTypeSentennce.complSent;

            comboBox1.ItemsSource = ComboItems;


        }

         private List<string> listShortComm;

         /// <summary>
         /// Runs the query and builds a new list on every read; the constructor reads it once to
         /// bind the combo box.
         /// </summary>
         private List<string> ComboItems
        {
            get
            {
                listShortComm = new List<string>();
                listShortComm.AddRange(DB_Handle.SelectStrCmd("SELECT descr_short_comment FROM mydb.descr_comments;", ApplicationPage.con));
                return listShortComm;
            }
        }

        /// <summary>
        /// Static, so PageTypeSentence2 can read it after this page is gone; it keeps its last
        /// value when the page is opened again.
        /// </summary>
        public static string actionName;
        
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            actionName = comboBox1.SelectedItem.ToString();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (comboBox1.SelectedItem == null)
            {
                MessageBox.Show("!!! Select an ACTION to continue !!!", "User Info", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                this.NavigationService.Navigate(new AddSntValidationPage());
            }

        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new PageTypeSentennce());
        }
    }
}
