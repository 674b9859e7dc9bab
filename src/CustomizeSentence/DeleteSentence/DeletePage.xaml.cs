/*
 * Lists all applications from the database. Selecting one lists the sentences mapped to it, and
 * selecting a sentence shows a short comment for it. Next goes on to DeleteSentValidation. The
 * static appName, appSentence, appIds and shortComments hold the current choice, and each new page
 * replaces the static connection.
 */
using System;
using System.Collections.Generic;
using WpfAppTest.Pages;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Xml.Schema;
using WpfAppTest.CustomizeSentence.AddSentence;
using WpfAppTest.Proj_folder;


namespace WpfAppTest.CustomizeSentence.DeleteSentence
{
    /// <summary>
    /// Interaction logic for DeletePage.xaml
    /// </summary>
    public partial class DeletePage : Page
    {
        /// <summary>
        /// Reassigned with a fresh connection by every DeletePage constructor, which closes the
        /// previous one.
        /// </summary>
        public static MySqlConnection con;
        private List<string> appNames;
        /// <summary>
        /// Never cleared. Each lookup is inserted at index 0, so appIds[0] is the id of the most
        /// recently selected application.
        /// </summary>
        public static List<int> appIds = new List<int>();
        private List<int> descrIds;
        private List<int> sentenceIds;
        public static List<string> shortComments = new List<string>();
        private List<string> sentences;

        public static string appName;
        public static string appSentence;

        public DeletePage()
        {
            InitializeComponent();
            // The previous page's static connection is closed before a new one is opened with the
            // login password.
            DB_Handle.CloseConnection(con);
            con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);

            GetDBApps();


        }

        private void GetDBApps()
        {
            appNames = new List<string>();


            appNames = DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications;", con);

            appNames.TrimExcess();
            foreach (string apps in appNames)
            {
                listbox1.Items.Add(apps);
            }
        }

        private void listbox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            descrIds = new List<int>();
            sentences = new List<string>();

            // Both dependent lists are cleared first, so the sentences and comment of the previous
            // application are not left showing.
            listbox2.Items.Clear();
            listbox3.Items.Clear();

            appName = listbox1.SelectedItem.ToString();

            // Looks up the id by escaped display name and inserts it at the front, so the next
            // query reads it as appIds[0].
            appIds.InsertRange(0, DB_Handle.SelectIntCmd("SELECT app_id FROM mydb.applications WHERE app_display_name = '" + MySqlHelper.EscapeString(appName) + "';", con));




            appIds.TrimExcess();

            // Gets every description mapped to the application; each is then resolved to its
            // sentence text.
            descrIds = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.mapping WHERE app_id = " + appIds[0] + "; ", con);

            descrIds.TrimExcess();

            for (int i = 0; i < descrIds.Count; i++)
            {
                sentences.AddRange(DB_Handle.SelectStrCmd("SELECT descr_name FROM mydb.app_description WHERE descr_id = " + descrIds[i] + "; ", con));

            }



            foreach (string apps in sentences)
            {
                listbox2.Items.Add(apps);
            }



        }

        private void listbox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            sentenceIds = new List<int>();

            listbox3.Items.Clear();

            // SelectedItem is null when listbox1_SelectionChanged clears this list, so nothing is
            // looked up then.
            if (listbox2.SelectedItem != null)
            {
                appSentence = listbox2.SelectedItem.ToString();

                try
                {


                    sentenceIds = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = '" + MySqlHelper.EscapeString(appSentence) + "';", con);

                    sentenceIds.TrimExcess();

                    // Uses the first id with this sentence text and shows only the first mapping
                    // comment for it.
                    shortComments = DB_Handle.SelectStrCmd("SELECT descr_short_comment FROM mydb.mapping WHERE descr_id = " + sentenceIds[0] + ";", con);

                    shortComments.TrimExcess();

                    listbox3.Items.Add(shortComments[0]);


                }
                catch (NullReferenceException ex)
                {
                    throw ex;
                }
            }
            
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            // DeleteSentValidation is reached only with a sentence selected, which means
            // appSentence has been set.
            if (listbox2.SelectedItem != null)
                NavigationService.Navigate(new DeleteSentValidation());
            else
            {
                MessageBox.Show("Select a sentence first!!!");
            }
        }


    }
}
