/*
 * First step of the add-sentence wizard: it lists the applications the logged-in user type may use
 * and lets the user move them between two list boxes. The constructor replaces the shared static
 * connection. It then fills listBox1 through three chained queries over permissions, permission
 * mappings and applications. The arrow buttons move the selected entry between listBox1 and
 * listBox2. Next copies listBox2 into the static selectedApps before opening PageTypeSentennce.
 * Until something is moved into listBox2, button1 is shown grey and cannot take focus.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using MySql.Data.MySqlClient;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for ApplicationPage.xaml
    /// </summary>
    public partial class ApplicationPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Shared with the later wizard pages, which query through ApplicationPage.con. Each new
        /// ApplicationPage closes it and opens a fresh one.
        /// </summary>
        public static MySqlConnection con;
        /// <summary>
        /// Later pages read selectedApps[0], so Next only navigates after at least one app is added.
        /// </summary>
        public static List<string> selectedApps;
        private List<string> dbApps;
        private List<int> permList;   //permission list selected
        private List<int> permList1; //app_id	list
        public ApplicationPage()
        {
            InitializeComponent();
            DB_Handle.CloseConnection(con);
            con = DB_Handle.OpenConnectinon(Pages.LoginPage.DB_pass);
            // Progress value for this wizard step; the later pages set 55.
            progressBar1.Value = 10;
            DB_Aps_to_listbox();
            button1.Focusable = false ;
            button1.Foreground = Brushes.Gray;
        }
        
        /// <summary>
        /// Only the first permission row for the user type is used. Its value selects rows in
        /// permission_mapping, and each mapped app_id costs one more query for its display name.
        /// For example, a permission of 3 mapped to app_ids 1 and 4 yields those two display names
        /// in that order. If the user type has no permission row, permList[0] throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private List<string> GetDBApps()
        {
            dbApps = new List<string>();
            permList = new List<int>();
            permList1 = new List<int>();

            // The user type is escaped because it is placed inside a quoted string literal; the
            // integer ids in the later queries are inserted as plain numbers.
            permList = DB_Handle.SelectIntCmd("SELECT permission FROM mydb.permissions WHERE user_type ='" + MySqlHelper.EscapeString(Pages.LoginPage.userType) + "';", con);
            permList.TrimExcess();
            permList1 = DB_Handle.SelectIntCmd("SELECT app_id FROM mydb.permission_mapping WHERE perm_id = " + permList[0] + ";", con);
            permList1.TrimExcess();

            for (int i = 0; i < permList1.Count; i++)
            {
                dbApps.AddRange(DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications WHERE app_id = " + permList1[i] + ";", con));
            }
            dbApps.TrimExcess();
                      
            return dbApps; 
        }

        private void DB_Aps_to_listbox()
        {
            // GetDBApps fills the dbApps field, which the loop below reads, so its return value is
            // not needed here.
            GetDBApps();

            foreach (var item in dbApps)
            {
                 listBox1.Items.Add(item);
            }
        }

        private void list1Tolist2_button2_Click(object sender, RoutedEventArgs e)
        {
            if (listBox1.SelectedIndex != -1)
            {
                listBox2.Items.Add(listBox1.SelectedItem);
                listBox1.Items.Remove(listBox1.SelectedItem);
                // Moving an item back out of listBox2 does not grey the button again;
                // next_button1_Click rechecks the count instead.
                button1.Focusable = true;
                button1.Foreground = Brushes.Black;
            }

        }

        private void list2Tolist1_button3_Click(object sender, RoutedEventArgs e)
        {
            if (listBox2.SelectedIndex != -1)
            {
                listBox1.Items.Add(listBox2.SelectedItem);
                listBox2.Items.Remove(listBox2.SelectedItem);
            }
        }

        private void next_button1_Click(object sender, RoutedEventArgs e)
        {
            // A new list is built on each press, so entries from an earlier visit are dropped; the
            // order follows listBox2.
            selectedApps = new List<string>();
            if (listBox2.Items.Count != 0)
            {
                foreach (var item in listBox2.Items)
                {
                    selectedApps.Add((string)item);
                }
                selectedApps.TrimExcess();
             
                this.NavigationService.Navigate(new PageTypeSentennce());
            }
            else
            {
                button1.Focusable = false;
                button1.Foreground = Brushes.Gray;
                MessageBox.Show("!!! Select at least one APPLICATION to continue !!!", "User Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
