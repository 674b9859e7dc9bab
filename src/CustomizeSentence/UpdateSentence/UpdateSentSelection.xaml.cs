using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using WpfAppTest.CustomizeSentence.AddSentence;
using WpfAppTest.Pages;

namespace WpfAppTest.CustomizeSentence.UpdateSentence
{
    /// <summary>
    /// First page of Update Sentence: the applications, then the sentences mapped to the chosen
    /// one, then that sentence's short command. UpdateSent reads the selection from the statics.
    /// </summary>
    public partial class UpdateSentSelection : Page
    {
        public static MySqlConnection con;
        public static string appName;
        public static string appSentence;
        /// <summary>
        /// The short commands of the chosen sentence.
        /// </summary>
        public static List<string> shortComments;

        public UpdateSentSelection()
        {
            InitializeComponent();
            DB_Handle.CloseConnection(con);
            con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);
            listbox1.ItemsSource = DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications;", con);
        }

        private void listbox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            appName = listbox1.SelectedItem.ToString();
            // UpdateSent checks the new sentence against ApplicationPage.selectedApps.
            ApplicationPage.selectedApps = new List<string> { appName };
            listbox3.ItemsSource = null;
            listbox2.ItemsSource = DB_Handle.SelectStrCmd("SELECT m.descr_name FROM mydb.mapping m JOIN mydb.applications a" +
                " ON a.app_id = m.app_id WHERE a.app_display_name = @app ORDER BY m.descr_id;", con, new MySqlParameter("@app", appName));
        }

        private void listbox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refilling listbox2 raises this event with no selection.
            if (listbox2.SelectedItem != null)
            {
                appSentence = listbox2.SelectedItem.ToString();
                shortComments = DB_Handle.SelectStrCmd("SELECT descr_short_comment FROM mydb.mapping WHERE descr_name = @sentence;",
                    con, new MySqlParameter("@sentence", appSentence));
                listbox3.ItemsSource = shortComments;
            }
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            if (listbox2.SelectedItem != null)
                NavigationService.Navigate(new UpdateSent());
            else
            {
                MessageBox.Show("Select a sentence first!!!");
            }
        }
    }
}
