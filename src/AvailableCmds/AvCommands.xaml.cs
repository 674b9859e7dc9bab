/*
 * Fills the window's list once, when it is built, with one line for each mapping row: the
 * sentence, its short command and the application's display name, ordered by sentence id and then
 * by application id.
 */
using System.Windows;
using MySql.Data.MySqlClient;
using WpfAppTest.Pages;

namespace WpfAppTest.AvailableCmds
{
    /// <summary>
    /// Lists each stored sentence with its short command and its application.
    /// </summary>
    public partial class AvCommands : Window
    {
        public AvCommands()
        {
            InitializeComponent();

            MySqlConnection con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);
            commandList.ItemsSource = DB_Handle.SelectStrCmd("SELECT CONCAT(m.descr_name, '  ->  ', m.descr_short_comment," +
                " '  (', a.app_display_name, ')') FROM mydb.mapping m JOIN mydb.applications a ON a.app_id = m.app_id" +
                " ORDER BY m.descr_id, a.app_id;", con);
            // The rows are already read into ItemsSource, so the connection can close here.
            DB_Handle.CloseConnection(con);
        }
    }
}
