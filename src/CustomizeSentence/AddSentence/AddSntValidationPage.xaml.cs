using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using WpfAppTest.Pages;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Last page of Add Sentence: shows the sentence, its action and the applications it will be
    /// bound to, and stores them on Finish.
    /// </summary>
    public partial class AddSntValidationPage : Page
    {
        public AddSntValidationPage()
        {
            InitializeComponent();
            textBox1.Text = PageTypeSentennce.complSent;
            textBox2.Text = SelectActionPage.actionName;
            textBox3.Text = string.Join(", ", PageTypeSentennce.afterMapy);
        }

        private List<int> SentenceID()
        {
            return DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = @name;",
                ApplicationPage.con, new MySqlParameter("@name", PageTypeSentennce.complSent));
        }

        /// <summary>
        /// Adds the sentence to app_description unless it is there already, and one mapping row for
        /// each application of afterMapy. Returns false as soon as an insert fails.
        /// </summary>
        private bool AddSentToDB()
        {
            List<int> sentenceID = SentenceID();
            if (sentenceID.Count == 0)
            {
                if (!DB_Handle.Insert("INSERT INTO mydb.app_description (descr_name) VALUES (@name);",
                    ApplicationPage.con, new MySqlParameter("@name", PageTypeSentennce.complSent)))
                    return false;
                sentenceID = SentenceID();
            }

            foreach (string app in PageTypeSentennce.afterMapy)
            {
                if (!DB_Handle.Insert("INSERT INTO mydb.mapping (descr_id, app_id, descr_short_comment, descr_name)" +
                    " SELECT @id, app_id, @action, @name FROM mydb.applications WHERE app_display_name = @app;",
                    ApplicationPage.con, new MySqlParameter("@id", sentenceID[0]),
                    new MySqlParameter("@action", SelectActionPage.actionName),
                    new MySqlParameter("@name", PageTypeSentennce.complSent), new MySqlParameter("@app", app)))
                    return false;
            }
            return true;
        }

        private void Back_Button_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new SelectActionPage());
        }

        private void Finish_Button_Click(object sender, RoutedEventArgs e)
        {
            if (!AddSentToDB())
            {
                MessageBox.Show("The sentence could not be stored.", "User Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            DB_Handle.CloseConnection(ApplicationPage.con);
            NavigationService.Navigate(new MainPage());
        }
    }
}
