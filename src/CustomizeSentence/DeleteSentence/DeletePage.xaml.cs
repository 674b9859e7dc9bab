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
        private List<string> applist1;
        /// <summary>
        /// Never cleared. Each lookup is inserted at index 0, so applist2[0] is the id of the most
        /// recently selected application.
        /// </summary>
        public static List<int> applist2 = new List<int>();
        private List<int> applist3;
        private List<int> applist4;
        public static List<string> applist5 = new List<string>();
        private List<string> applist6;

        /// <summary>
        /// Hold the current selections, set by the list box handlers.
        /// </summary>
        public static string appName;
        public static string appSentence;

        public DeletePage()
        {
            InitializeComponent();
            DB_Handle.CloseConnection(con);
            con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);

            GetDBApps();


        }

        private void GetDBApps()
        {
            applist1 = new List<string>();


            applist1 = DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications;", con);

            applist1.TrimExcess();
            foreach (string apps in applist1)
            {
                listbox1.Items.Add(apps);
            }
        }

        private void listbox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            applist3 = new List<int>();
            applist6 = new List<string>();

            listbox2.Items.Clear();
            listbox3.Items.Clear();

            appName = listbox1.SelectedItem.ToString();

            // InsertRange at 0 keeps the newest id in front of ids left by earlier selections.
            applist2.InsertRange(0, DB_Handle.SelectIntCmd("SELECT app_id FROM mydb.applications WHERE app_display_name = '" + MySqlHelper.EscapeString(appName) + "';", con));




            applist2.TrimExcess();

            applist3 = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.mapping WHERE app_id = " + applist2[0] + "; ", con);

            applist3.TrimExcess();

            // One query per description id mapped to the selected application.
            for (int i = 0; i < applist3.Count; i++)
            {
                applist6.AddRange(DB_Handle.SelectStrCmd("SELECT descr_name FROM mydb.app_description WHERE descr_id = " + applist3[i] + "; ", con));

            }



            foreach (string apps in applist6)
            {
                listbox2.Items.Add(apps);
            }



        }

        private void listbox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            applist4 = new List<int>();

            listbox3.Items.Clear();

            // Clearing listbox2 in listbox1_SelectionChanged raises this event with no selection.
            if (listbox2.SelectedItem != null)
            {
                appSentence = listbox2.SelectedItem.ToString();

                try
                {


                    applist4 = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = '" + MySqlHelper.EscapeString(appSentence) + "';", con);

                    applist4.TrimExcess();

                    // Only the first description id and its first short comment are used.
                    applist5 = DB_Handle.SelectStrCmd("SELECT descr_short_comment FROM mydb.mapping WHERE descr_id = " + applist4[0] + ";", con);

                    applist5.TrimExcess();

                    listbox3.Items.Add(applist5[0]);


                }
                catch (NullReferenceException ex)
                {
                    throw ex;
                }
            }
            
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            // appName and appSentence are set by the time a sentence is selected here.
            if (listbox2.SelectedItem != null)
                NavigationService.Navigate(new DeleteSentValidation());
            else
            {
                MessageBox.Show("Select a sentence first!!!");
            }
        }


    }
}
