/*
 * Builds a command sentence from up to three rows, each a category combo (speech actions read from
 * the grammar XML, or fixed gesture words) paired with a word combo. The word picked in the active
 * row waits in str2 until AddButton_Click appends it to textBox1, locks that row and shows the
 * next view; MoreCommand_button_Click then reveals the next row. button1_Click runs
 * Check_Sentence_from_DB, which fills the static afterMapy with selected applications the sentence
 * is not yet bound to, and moves on to SelectActionPage. Clearing, or closing the add-command
 * window, navigates to a fresh page instance, which resets every field.
 */
using Microsoft.Kinect;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using MySql.Data.MySqlClient;
using WpfAppTest.Pages;
using System.Xml.XPath;
using System.Xml.Schema;
using WpfAppTest.Proj_folder;


namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for PageTypeSentennce.xaml
    /// </summary>
    public partial class PageTypeSentennce : Page
    {
        /// <summary>
        /// FillCombo compares the selected category against these exact texts, so a text changed
        /// here must also be changed there, or its word combo is never filled.
        /// </summary>
        private List<string> comboboxOptions = new List<string>() { "Actions (speech)", "Gestures" };
        
        /// <summary>
        /// Item texts of the 'actions' rule in Grammar1.xml, filled once per page instance by
        /// LoadXMLGrammar and used as the word list for the speech category.
        /// </summary>
        private List<string> list2FromXML;
        private List<string> GetList_2_fromXML { get { return list2FromXML; } }

        
        
        /// <summary>
        /// Working lists of Check_Sentence_from_DB, recreated on every call so that results from an
        /// earlier check do not carry over.
        /// </summary>
        private List<int> checkDescrid;
        private List<int> checkMapId;
        private List<string> checkMapName;
        private List<string> checklist;

        
        /// <summary>
        /// Rebuilt on every database check: the selected applications that the sentence is not yet
        /// bound to.
        /// </summary>
        public static List<string> afterMapy;
        /// <summary>
        /// Selected applications the sentence is already bound to, in selection order; it feeds the
        /// message boxes in Check_Sentence_from_DB.
        /// </summary>
        private List<string> afterMapn;
        
        private bool check_is_ok = false;

        private List<string> gestures;
        /// <summary>
        /// Word chosen in the active row's word combo. AddButton_Click appends it and sets it back
        /// to null, so each choice is appended once.
        /// </summary>
        private string str2;

        /// <summary>
        /// Assigned only in Check_Sentence_from_DB, as the trimmed text of textBox1.
        /// </summary>
        public static string complSent; // this string contains the above add-ed controls words

        public PageTypeSentennce()
        {

            InitializeComponent();
            progressBar1.Value = 25;


            // All three category combos share one list instance, so they show the same two
            // options.
            comboBox1.ItemsSource = comboboxOptions;
            comboBox3.ItemsSource = comboboxOptions;
            comboBox5.ItemsSource = comboboxOptions;

            expander1.IsExpanded = true;
            // selectedApps must hold at least one application, otherwise indexing [0] throws
            // ArgumentOutOfRangeException.
            if (ApplicationPage.selectedApps.Count > 1)
            {
                // For example, with selectedApps {"A", "B"} the expander shows "A, ...".
                expander1.Content = ApplicationPage.selectedApps[0] + ", ...";
            }
            else expander1.Content = ApplicationPage.selectedApps[0];



            button1.Focusable = false; //disabled enter button for +add command

            // AddButton_Click restores black and Focusable once a word is appended; button1_Click
            // grays it again when its check does not lead on.
            button1.Foreground = System.Windows.Media.Brushes.Gray;


            // Must run before any category is chosen, because FillCombo hands out list2FromXML. An
            // XmlException here propagates out of the constructor.
            LoadXMLGrammar();


            // Rows two and three and the markers view2 to view4 start hidden. view2, view3 and
            // view4 become visible after the first, second and third word is added.
            view2.Visibility = System.Windows.Visibility.Hidden;
            label1.Visibility = System.Windows.Visibility.Hidden;
            comboBox3.Visibility = System.Windows.Visibility.Hidden;
            comboBox4.Visibility = System.Windows.Visibility.Hidden;
            button7.Visibility = System.Windows.Visibility.Hidden;

            view3.Visibility = System.Windows.Visibility.Hidden;
            label3.Visibility = System.Windows.Visibility.Hidden;
            comboBox5.Visibility = System.Windows.Visibility.Hidden;
            comboBox6.Visibility = System.Windows.Visibility.Hidden;
            button10.Visibility = System.Windows.Visibility.Hidden;


            view4.Visibility = System.Windows.Visibility.Hidden;

        }

        /// <summary>
        /// Reads the text of every item under the one-of list of the rule with id 'actions' into
        /// list2FromXML. The file path is built from Project_folder.GetProject_folder().
        /// </summary>
        private void LoadXMLGrammar()
        {
            list2FromXML = new List<string>();
            
            try
            {
                // Load the grammar file
                XPathDocument doc = new XPathDocument(Project_folder.GetProject_folder() + "\\GrammarsXML\\Grammar1.xml");
                
                // Create our navigator
                XPathNavigator nav = doc.CreateNavigator();


                //--------------add namespace-------------//

                XmlNamespaceManager ns = new XmlNamespaceManager(nav.NameTable);
                // XPath cannot match elements in a default namespace without a prefix, so nmsp is
                // bound to the grammar namespace and used in every step of the path below.
                ns.AddNamespace("nmsp", "http://www.w3.org/2001/06/grammar");

                //----------------end add-----------------//



                string str = "/nmsp:grammar/nmsp:rule[@id='actions']/nmsp:one-of/nmsp:item";


                
                // Select our navigator using the proper path
                XPathNodeIterator nodes = nav.Select(str, ns);

                // Loop through the nodes


                while (nodes.MoveNext())
                {

                    // Value of an element node is the concatenated text of the element and all its
                    // descendants.
                    list2FromXML.Add(nodes.Current.Value);

                    
                        
                }


                list2FromXML.TrimExcess();



            }
            catch (XmlException ex)
            {
                throw ex;
            }
   
        }
        


       

        /// <summary>
        /// Finds stored descriptions that contain every word of the sentence. For the first exact
        /// match it splits the selected applications into already bound (afterMapn) and not yet
        /// bound (afterMapy). Returns false only when every selected application is already bound.
        /// </summary>
        private bool Check_Sentence_from_DB()

        {
            // Every result list is recreated here, so each press of button1 starts the check from
            // scratch.
            checkDescrid = new List<int>();
            checkMapId = new List<int>();
            checkMapName = new List<string>();
            checklist = new List<string>();

            afterMapy = new List<string>();
            afterMapn = new List<string>();
            // Counts the selected applications already bound to the sentence, and serves as the
            // insertion index into afterMapn.
            int ctitle = 0;

            complSent = textBox1.Text.Trim();

            // Repeated spaces produce empty entries. For example, "open  up" splits into {"open",
            // "", "up"}, and the empty word becomes a '%%' term that matches any name.
            string[] words = complSent.Split(' ');

            for (int i = 0; i < words.Length; i++)
            {
                // checklist holds the words only briefly; the query result replaces it below.
                checklist.Insert(i, words[i]);
            }


            // Builds one escaped LIKE term per word, joined with AND. For example, "open up" gives
            // ... like '%open' + "%' and descr_name like '%up" + "%'", which matches names
            // containing both words in any order.
            string cmd = "SELECT descr_name FROM mydb.app_description WHERE descr_name like '%" + MySqlHelper.EscapeString(words[0]);
            string s1 = "%' and descr_name like '%";
            string s2 = "%'";

            for (int i = 1; i < words.Length; i++)
            {
                cmd = cmd + s1 + MySqlHelper.EscapeString(words[i]);
            }
            cmd = cmd + s2;
            checklist = DB_Handle.SelectStrCmd(cmd, ApplicationPage.con);
            checklist.TrimExcess();

            for (int i = 0; i < checklist.Count; i++)
            {
                // Only a candidate equal to the sentence, ignoring case as the query does, is the
                // same sentence. For example, "up open" does not match "open up".
                if (checklist[i].Equals(complSent, StringComparison.OrdinalIgnoreCase))
                {
                    // Only the first description id returned for this name is used in the mapping
                    // query below.
                    checkDescrid = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name ='" + MySqlHelper.EscapeString(checklist[i]) + "';", ApplicationPage.con);
                    
                    checkDescrid.TrimExcess();

                    checkMapId = DB_Handle.SelectIntCmd("SELECT app_id FROM mydb.mapping WHERE descr_id =" + checkDescrid[0] + ";", ApplicationPage.con);
                    checkMapId.TrimExcess();

                    for (int j = 0; j < checkMapId.Count; j++)
                    {
                        // Collects the display names of all applications mapped to this
                        // description.
                        checkMapName.InsertRange(j, DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications WHERE app_id = " + checkMapId[j] + ";", ApplicationPage.con));
                    }

                    for (int j = 0; j < ApplicationPage.selectedApps.Count; j++)
                    {
                        // Counts names compared without a match. It reaches checkMapName.Count
                        // only when the loop ends without a break. For example, with names {A, B}
                        // and app C it reaches 2, so C goes to afterMapy.
                        int count22 = 0;
                        for (int k = 0; k < checkMapName.Count; k++)
                        {
                            // string.Equals is ordinal and case-sensitive, so display names must
                            // match exactly.
                            if (ApplicationPage.selectedApps[j].Equals(checkMapName[k]))
                            {
                                afterMapn.Insert(ctitle, ApplicationPage.selectedApps[j]);
                                ctitle++;
                                break;
                            }
                            count22++;
                            
                        }
                        if (count22 == checkMapName.Count)
                        {
                            afterMapy.Add(ApplicationPage.selectedApps[j]);
                        }
                    }
                    // Every selected application is already bound, so afterMapy is empty and the
                    // caller does not navigate.
                    if (ctitle == ApplicationPage.selectedApps.Count)
                        

                    {
                        MessageBox.Show("Current sentence is already binded to all selected applications.");
                        return false;
                    }
                    else if (ctitle > 1 && ctitle < ApplicationPage.selectedApps.Count)
                    {
                        // Lists the bound applications. For example, afterMapn {A, B} gives
                        // "Current sentence is already binded to : A, B."
                        string setlist = "Current sentence is already binded to : " + afterMapn[0];
                        string x = ", ";
                        string y = ".";
                        
                        for (int k = 1; k < afterMapn.Count; k++)
                        {
                            setlist = setlist + x + afterMapn[k];
                        }
                        setlist = setlist + y;
                                
                        MessageBox.Show(setlist, "User Info", MessageBoxButton.OK, MessageBoxImage.Information);

                        check_is_ok = true;
                    }
                    else if (ctitle == 1)
                    {
                        // Exactly one application is bound. If it were the only selected one, the
                        // first branch would already have returned.
                        string setlist = "Current sentence is already binded to : " + afterMapn[0];
                        MessageBox.Show(setlist, "User Info", MessageBoxButton.OK, MessageBoxImage.Information);
                        
                    }
                    // Only the first exact match is checked.
                    break;
                }

                else
                {
                    // This candidate only contains the words (for example, "open up now" for "open
                    // up"), so the loop goes on to the next one.
                    check_is_ok = true;
                }
            }
            // No stored sentence is the same, so it is bound to none of the selected applications.
            if (afterMapy.Count + afterMapn.Count == 0)
                afterMapy.AddRange(ApplicationPage.selectedApps);
            check_is_ok = true;
            return check_is_ok;
            
        }

        
        /// <summary>
        /// Sets combo2's word list from combo1's category. The gesture words end in a space, so
        /// that appended words stay separated: picking "up " then "left " gives "up left ".
        /// </summary>
        private void FillCombo(ComboBox combo1, ComboBox combo2)
        {
            gestures = new List<string> { "up ", "down ", "left ", "right " };

            string currentlySelectedItem = combo1.SelectedItem.ToString();

            if (currentlySelectedItem == "Actions (speech)")
            {                
                combo2.ItemsSource = GetList_2_fromXML;
            }
            if (currentlySelectedItem == "Gestures")
            {
                combo2.ItemsSource = gestures;
            }
        }


        /// <summary>
        /// Refreshes the word list of each active row: row one while label6 is enabled, rows two
        /// and three once their labels are visible.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (label6.IsEnabled == true)
            {
                FillCombo(comboBox1, comboBox2);
            }
            if (label1.Visibility == System.Windows.Visibility.Visible)
            {
                FillCombo(comboBox3, comboBox4);
            }
            if (label3.Visibility == System.Windows.Visibility.Visible)
            {
                FillCombo(comboBox5, comboBox6);
            }
        }

        

        /// <summary>
        /// Rows are checked in order, so the last visible row with a selection wins. For example,
        /// with rows one and two visible, comboBox4's item overwrites comboBox2's.
        /// </summary>
        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e) 
        {
            if (label6.IsEnabled == true)
            {
                if (comboBox2.SelectedItem != null)
                {
                    str2 = comboBox2.SelectedItem.ToString();
                }
            }
            if (label1.Visibility == System.Windows.Visibility.Visible)
            {
                if (comboBox4.SelectedItem != null)
                {
                    str2 = comboBox4.SelectedItem.ToString();
                }
            }

            if (label3.Visibility == System.Windows.Visibility.Visible)
            {
                if (comboBox6.SelectedItem != null)
                {
                    str2 = comboBox6.SelectedItem.ToString();
                }
            }
        }
        /// <summary>
        /// OnCloseAddMoreCmd
        /// </summary>
        public void OnClose_AddMoreCmd(object sender, EventArgs e)
        {

            // A new page instance re-reads Grammar1.xml and starts the sentence over.
            NavigationService.Navigate(new PageTypeSentennce());
           
        }



        

       

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {


            if (str2 != null)
            {
                // The word is appended with no separator, so words rely on their own trailing
                // spaces.
                textBox1.AppendText(str2);
                // Row one is locked on every add. view2 becoming visible marks that at least one
                // word is in the sentence.
                comboBox1.IsEnabled = false;
                comboBox2.IsEnabled = false;
                button3.IsEnabled = false;
                view2.Visibility = System.Windows.Visibility.Visible;
                str2 = null;

                // The locks pile up: the second add locks row two and shows view3, and the third
                // add locks row three and shows view4.
                if (label1.Visibility == System.Windows.Visibility.Visible)
                {
                    comboBox3.IsEnabled = false;
                    comboBox4.IsEnabled = false;
                    button7.IsEnabled = false;
                    view3.Visibility = System.Windows.Visibility.Visible;
                }

                if (label3.Visibility == System.Windows.Visibility.Visible)
                {
                    comboBox5.IsEnabled = false;
                    comboBox6.IsEnabled = false;
                    button10.IsEnabled = false;
                    view4.Visibility = System.Windows.Visibility.Visible;
                }

                // button1 becomes usable only after the first word is added.
                button1.Focusable = true;
                button1.Foreground = System.Windows.Media.Brushes.Black;





            }
            else MessageBox.Show("Make a choise first!");

            

        }

        /// <summary>
        /// Lets the first press with row two shown but not yet added pass silently. For example,
        /// press once: row two appears and cnt2 becomes 1; press again before adding its word: the
        /// message is shown.
        /// </summary>
        private int cnt2 = 0;
        
        private void MoreCommand_button_Click(object sender, RoutedEventArgs e)
        {
            if (view2.Visibility == System.Windows.Visibility.Visible)
            {
                label1.Visibility = System.Windows.Visibility.Visible;
                comboBox3.Visibility = System.Windows.Visibility.Visible;
                comboBox4.Visibility = System.Windows.Visibility.Visible;
                button7.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                MessageBox.Show("Add this command...then add a new one!");
                return;
            }

            // view3 is visible only after the second word is added, and only then does row three
            // appear.
            if (view3.Visibility == System.Windows.Visibility.Visible)
            {
                label3.Visibility = System.Windows.Visibility.Visible;
                comboBox5.Visibility = System.Windows.Visibility.Visible;
                comboBox6.Visibility = System.Windows.Visibility.Visible;
                button10.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                if (cnt2 == 0)
                {
                    cnt2++;
                }
                else
                {
                    MessageBox.Show("Add this command...then add a new one!");
                }

            }

        }

        private void ClearSentTxtbox(object sender, RoutedEventArgs e)
        {


            // Clears the sentence by replacing the page with a fresh instance, not by editing
            // textBox1.
            NavigationService.Navigate(new PageTypeSentennce());
        }



        private void AddCommand_Click(object sender, RoutedEventArgs e)
        {
            AddCommandWindow openCmd = new AddCommandWindow();

            //subscribe the opens windows Close-event to the EventHandler() method
            openCmd.Closed += new EventHandler(OnClose_AddMoreCmd);
            // When this window closes, OnClose_AddMoreCmd reloads the page, so the grammar is read
            // again.
            openCmd.Show();

        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Rejects an empty sentence, or one where only the first word has been added (view2
            // shown, view3 still hidden).
            if (textBox1.Text.Length == 0 || (view2.Visibility == System.Windows.Visibility.Visible && view3.Visibility == System.Windows.Visibility.Hidden))
            {
                MessageBox.Show("!!! Add at least two word in Sentence !!!");

            }
            else
            {
                // Check_Sentence_from_DB runs first, with its message boxes. Navigation also needs
                // view3 visible, meaning at least two words were added.
                if (Check_Sentence_from_DB() && view3.Visibility == System.Windows.Visibility.Visible)
                {
                    

                    NavigationService.Navigate(new SelectActionPage());
                }
                else
                {
                    // Button goes back to its grayed, unfocusable look until another word is
                    // added.
                    button1.Focusable = false;
                    button1.Foreground = System.Windows.Media.Brushes.Gray;
                }
            }
        }
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            // Returns to application selection, where selectedApps is chosen.
            NavigationService.Navigate(new ApplicationPage());
        }


    }
}
