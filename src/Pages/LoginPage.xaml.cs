using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;

namespace WpfAppTest.Pages
{
    /// <summary>
    /// Logs a user of mydb.users in with root's database password, and keeps what the other pages
    /// read in statics. With MainWindow.loginCheck at 1 it shows the logged-in user instead.
    /// </summary>
    public partial class LoginPage : Page
    {
        /// <summary>
        /// The page of the last successful login; MainWindow takes loggedInPage != null as logged in.
        /// </summary>
        public static LoginPage loggedInPage;
        /// <summary>
        /// The user's user_type.
        /// </summary>
        public static string userType;
        /// <summary>
        /// Display names of the applications that the user type may use, spoken as one, two, ...
        /// </summary>
        public static List<string> userApps;
        public static string DB_pass;
        public static string userName;

        public LoginPage()
        {
            InitializeComponent();

            if (MainWindow.loginCheck == 1)
            {
                loginForm.Visibility = Visibility.Collapsed;
                userInfo.Visibility = Visibility.Visible;
                userInfo.Content = "User: " + userName + "\nUser type: " + userType;
                MainWindow.loginCheck = 0;
            }
        }

        private void LogIn_Click(object sender, RoutedEventArgs e)
        {
            // A wrong password gets OpenConnectinon's own message.
            MySqlConnection con = DB_Handle.OpenConnectinon(passwordBox.Password);
            if (con == null)
                return;

            List<string> userTypes = DB_Handle.SelectStrCmd("SELECT user_type FROM mydb.users WHERE user_name = @name;",
                con, new MySqlParameter("@name", userNameBox.Text));
            if (userTypes.Count == 0)
            {
                DB_Handle.CloseConnection(con);
                MessageBox.Show("Unknown user", "User Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            userApps = DB_Handle.SelectStrCmd("SELECT a.app_display_name FROM mydb.permissions p" +
                " JOIN mydb.permission_mapping pm ON pm.perm_id = p.permission" +
                " JOIN mydb.applications a ON a.app_id = pm.app_id WHERE p.user_type = @type ORDER BY a.app_id;",
                con, new MySqlParameter("@type", userTypes[0]));
            DB_Handle.CloseConnection(con);

            DB_pass = passwordBox.Password;
            userType = userTypes[0];
            userName = userNameBox.Text;
            loggedInPage = this;
            NavigationService.Navigate(new MainPage());
        }
    }
}
