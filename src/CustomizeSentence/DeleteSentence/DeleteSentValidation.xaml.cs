/*
 * Confirmation page for deleting one sentence. It shows the app name, the sentence text and the
 * first short comment, all read from static fields of DeletePage. On Finish it finds the
 * sentence's descr_id by name and deletes the matching mapping row, then the description row,
 * using the connection in DeletePage.con. It then returns to MainPage. Back opens a new DeletePage
 * without touching the database.
 */
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfAppTest.Pages;

namespace WpfAppTest.CustomizeSentence.DeleteSentence
{
    /// <summary>
    /// Interaktionslogik für DeleteSentValidation.xaml
    /// </summary>
    public partial class DeleteSentValidation : Page
    {
        /// <summary>
        /// DeletePage's static fields must be filled before this page is built, because the
        /// constructor copies them straight into the text boxes.
        /// </summary>
        public DeleteSentValidation()
        {
            InitializeComponent();
            textBox1.Text = DeletePage.appName;
            textBox2.Text = DeletePage.appSentence;
            // Takes the first comment entry and throws if DeletePage.shortComments is empty.
            textBox3.Text = DeletePage.shortComments[0];
        }

        /// <summary>
        /// Recreated on each delete; only its first id is used.
        /// </summary>
        private List<int> sentenceID;

        /// <summary>
        /// Null becomes an empty string so the quoted SQL literal still has content. Any other text
        /// goes through MySqlHelper escaping.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            return MySqlHelper.EscapeString(value);
        }
  
        private void DeleteSentFromDB()
        {
            sentenceID = new List<int>();
            try
            {
                //Delete sentence from mapping
                sentenceID.AddRange(DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = '" + EscapeSql(DeletePage.appSentence) + "';", DeletePage.con));
                // sentenceID[0] throws if no description matched the name, so the error surfaces
                // before any row is deleted. The mapping row must go before the description row it
                // refers to.
                DB_Handle.Delete("DELETE FROM mydb.mapping WHERE descr_id = " + sentenceID[0]+ " AND app_id ="+DeletePage.appIds[0]+" AND descr_short_comment ='"+ EscapeSql(DeletePage.shortComments[0]) + "' ;", DeletePage.con);

                //Delete sentence from app Table
                DB_Handle.Delete("DELETE FROM mydb.app_description WHERE descr_id =" + sentenceID[0] + ";", DeletePage.con);

            }
            catch (MySqlException ex)
            {
                throw ex;
            }         
        }

        private void Back_Button_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new DeletePage());
        }

        private void Finish_Button_Click(object sender, RoutedEventArgs e)
        {
            // An exception here skips the navigation and leaves the page open; the connection is
            // closed either way.
            try
            {
                DeleteSentFromDB();
            }
            finally
            {
                DB_Handle.CloseConnection(DeletePage.con);
            }
            // This is reached only when the delete returned without an exception.
            NavigationService.Navigate(new MainPage());
        }
    }
}
