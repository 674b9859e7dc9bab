/*
 * Page for editing a stored sentence. The user builds the new sentence from up to three command
 * slots, each offering speech actions read from Grammar1.xml or four fixed gesture words. The page
 * then checks the text against the database and renames the old sentence. The constructor shows
 * the old sentence and application from UpdateSentSelection's static fields, loads the grammar and
 * hides the second and third slots. AddButton_Click appends the picked word to textBox1 and shows
 * the next view, and MoreCommand_button_Click reveals the next slot. button1_Click runs
 * Check_Sentence_from_DB and, if it passes and a second slot was added, runs UpdateDB and moves to
 * LoginPage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using WpfAppTest.CustomizeSentence.AddSentence;
using WpfAppTest.Proj_folder;
using MySql.Data.MySqlClient;

#region Description
/*  Customize Sentence 
 * 
 * detail --> Check GrammarXml vestions and update of sentences in DB.
 */
#endregion
namespace WpfAppTest.CustomizeSentence.UpdateSentence
{
    /// <summary>
    /// Interaction logic for UpdateSent.xaml
    /// </summary>
    public partial class UpdateSent : Page
    {
        #region
        List<String> list2FromXML;             //actions list from xml
        List<int> sentenceID;                   //keeps sentence id from DB.
        List<int> checkDescrid;                  //validate if there is current description in table
        List<int> checkMapId;                     //validate if there is current application
        List<String> checkMapName;                //validate if there is current application name
        List<String> checklist;                  //validate if there is current sentence
        /// <summary>
        /// Check_Sentence_from_DB fills it with the selected applications that the exact sentence
        /// is not yet bound to. Being static, it outlives this page instance.
        /// </summary>
        public static List<String> afterMapy;             //isEqual  yes or no in application's list from AddAppplications
        /// <summary>
        /// Selected applications that the exact sentence is already bound to; its length matches k
        /// in Check_Sentence_from_DB.
        /// </summary>
        List<String> afterMapn;
        List<String> comboboxOptions = new List<string> { "Actions (speech)", "Gestures" };  //options names in combobox1(choice)
        List<String> gestures;                   //gestures choices from combobox1(choice)
        /// <summary>
        /// AddButton_Click resets it to null after appending, so a second click without a new pick
        /// shows a warning.
        /// </summary>
        String str2;                            //choise from combobox2
        public static string complUpdateSent, userActionWord;
        /// <summary>
        /// Set by Check_Sentence_from_DB and written by UpdateDB, so UpdateDB relies on the check
        /// having run first.
        /// </summary>
        public static String complSent;
        bool check_is_ok = false;    //for validation (get or set)
        /// <summary>
        /// MoreCommand_button_Click uses it so that the first click after adding one slot reveals
        /// slot two without a warning, while a second click before slot two is added warns.
        /// </summary>
        int cnt = 0;                  //counter for more than two commands in MoreCmd  button into one command
        #endregion
        /*       StartApp        */
        public UpdateSent()
        {
            InitializeComponent();
            // These values come from static fields of UpdateSentSelection. shortComments must hold
            // at least one entry, or [0] throws.
            this.textBox4.Text = UpdateSentSelection.appSentence;
            // All three slots offer the same two choices.
            this.comboBox1.ItemsSource = comboboxOptions;
            this.comboBox3.ItemsSource = comboboxOptions;
            this.comboBox5.ItemsSource = comboboxOptions;
            this.expander1.IsExpanded = true; this.expander1.Content = UpdateSentSelection.appName;
            this.expander2.IsExpanded = true; this.expander2.Content = UpdateSentSelection.shortComments[0];
            // button1 looks disabled until AddButton_Click adds the first word.
            this.button1.Focusable = false;
            this.button1.Foreground = Brushes.Gray;
            /*           XML grammar Loader         */
            this.LoadXMLGrammar();
            /*   Invisible fields after Add cmd and more cmd buttons   */
            this.view2.Visibility = Visibility.Hidden;
            // Slots two and three stay hidden until MoreCommand_button_Click. Views 2, 3 and 4
            // become visible as slots one, two and three are added.
            this.label1.Visibility = Visibility.Hidden; this.comboBox3.Visibility = Visibility.Hidden; this.comboBox4.Visibility = Visibility.Hidden; this.button7.Visibility = Visibility.Hidden;
            this.view3.Visibility = Visibility.Hidden;
            this.label3.Visibility = Visibility.Hidden; this.comboBox5.Visibility = Visibility.Hidden; this.comboBox6.Visibility = Visibility.Hidden; this.button10.Visibility = Visibility.Hidden;
            this.view4.Visibility = Visibility.Hidden;
        }

        private List<String> GetList_2_fromXML
        {
            get { return list2FromXML; }
        }
        /// <summary>
        /// Collects the text of every item under the grammar rule with id 'actions', in document
        /// order, into a fresh list2FromXML. An XmlException is rethrown, and other errors such as
        /// a missing file pass straight up.
        /// </summary>
        private void LoadXMLGrammar()
        {
            list2FromXML = new List<string>();
            #region Xml Grammar loader
            #region handle the file from xml file
            try
            {
                // The path is built from the project folder, so the file must sit in its
                // GrammarsXML subfolder.
                String grammarRule = Project_folder.GetProject_folder() + "\\GrammarsXML\\Grammar1.xml";

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are parsed, but with XmlResolver set to null no external DTD or entity is
                // fetched.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                XPathDocument doc;
                using (XmlReader reader = XmlReader.Create(grammarRule, settings))
                {
                    doc = new XPathDocument(reader);
                }
                XPathNavigator navigator = doc.CreateNavigator();

                XmlNamespaceManager manager = new XmlNamespaceManager(navigator.NameTable);

                // bind MS Speech API XML Vocabulary namespace for writing xpath expressions
                manager.AddNamespace("nmsp", "http://www.w3.org/2001/06/grammar");

                // ACTIONS :  response "item" to initial query and get "words"
                String query = "/nmsp:grammar/nmsp:rule[@id='actions']/nmsp:one-of/nmsp:item";
                // The nmsp prefix bound above is required; an unprefixed path would not match
                // elements in the grammar namespace.
                XPathNodeIterator path = navigator.Select(query, manager);

                while (path.MoveNext())
                {
                    // Value is the joined text of the item and all its descendants.
                    list2FromXML.Add(path.Current.Value);
                }

                list2FromXML.TrimExcess();
            }
            #region Catch exceptions
            catch (XmlException ex)
            {
                throw ex;
            }
            #endregion
            #endregion
            #endregion
        }

        #region  FillComboboxes and check Sentence with DB data
        /// <summary>
        /// Returns false when the exact sentence already exists and is bound either to every
        /// selected application or to exactly one of them; otherwise it returns true. It also
        /// splits the selected applications into afterMapy (not yet bound) and afterMapn (already
        /// bound).
        /// </summary>
        private bool Check_Sentence_from_DB()
        {
            #region Setup lists
            checkDescrid = new List<int>();
            checkMapId = new List<int>();
            checkMapName = new List<string>();
            checklist = new List<string>();
            afterMapy = new List<string>();
            afterMapn = new List<string>();
            #endregion
            // k counts selected applications already bound to the exact sentence and is also the
            // next insert index for afterMapn.
            int k = 0;

            complSent = this.textBox1.Text.Trim();
            String[] splitSent = complSent.Split(' ');
            for (int i = 0; i < splitSent.Length; i++)
            {
                checklist.Insert(i, splitSent[i]);
            }
            // For "open mail now" the query ends in like '%open%' and descr_name like '%mail%' and
            // descr_name like '%now%'. Two spaces in a row give an empty word, and its '%%'
            // matches every name.
            String queryCheck = "SELECT descr_name FROM mydb.app_description WHERE descr_name like '%" + MySqlHelper.EscapeString(splitSent[0]);
            String stri = "%' and descr_name like '%";
            String strii = "%'";
            for (int i = 1; i < splitSent.Length; i++)
            {
                queryCheck = queryCheck + stri + MySqlHelper.EscapeString(splitSent[i]);
            }
            queryCheck = queryCheck + strii;
            checklist = DB_Handle.SelectStrCmd(queryCheck, UpdateSentSelection.con);
            checklist.TrimExcess();
            for (int i = 0; i < checklist.Count; i++)
            {
                // LIKE also matches longer sentences and other word orders. Only text equal to the
                // trimmed text, ignoring case as the query does, is an exact match.
                if (checklist[i].Equals(complSent, StringComparison.OrdinalIgnoreCase))
                {
                    checkDescrid = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name ='" + MySqlHelper.EscapeString(checklist[i]) + "';", UpdateSentSelection.con);
                    checkDescrid.TrimExcess();
                    // The exact name came from this table a moment ago, so its id is looked up by
                    // name again.
                    checkMapId = DB_Handle.SelectIntCmd("SELECT app_id FROM mydb.mapping WHERE descr_id =" + checkDescrid[0] + ";", UpdateSentSelection.con);
                    checkMapId.TrimExcess();
                    for (int j = 0; j < checkMapId.Count; j++)
                    {
                        // Gathers the display names of every application mapped to this sentence.
                        checkMapName.InsertRange(j, DB_Handle.SelectStrCmd("SELECT app_display_name FROM mydb.applications WHERE app_id = " + checkMapId[j] + ";", UpdateSentSelection.con));
                    }

                    for (int t = 0; t < AddSentence.ApplicationPage.selectedApps.Count; t++)
                    {
                        // p counts the mapped names that differ from this selected application. If
                        // p reaches the name count, nothing matched, and the application is added
                        // to afterMapy.
                        int p = 0;
                        for (int y = 0; y < checkMapName.Count; y++)
                        {
                            if (AddSentence.ApplicationPage.selectedApps[t].Equals(checkMapName[y]))
                            {
                                afterMapn.Insert(k, AddSentence.ApplicationPage.selectedApps[t]);
                                k++;
                                break;
                            }
                            else p++;
                        }
                        if (p == checkMapName.Count)
                        {
                            afterMapy.Add(AddSentence.ApplicationPage.selectedApps[t]);
                        }
                    }
                    // Example: with selected {A, B, C} and mapped {B}, k is 1, so the k == 1
                    // branch returns false. With no selected applications, k is 0, which equals
                    // the count, so an exact match also returns false here.
                    if (k == AddSentence.ApplicationPage.selectedApps.Count)
                    {
                        MessageBox.Show("Current sentence is already binded to all selected applications.");

                        return false;
                    }
                    else
                    {
                        // Some but not all applications are already bound, so the check passes and
                        // afterMapy holds the rest. With afterMapn {A, B} the message reads
                        // "Current sentence is already binded to : A, B."
                        if (k > 1 && k < AddSentence.ApplicationPage.selectedApps.Count)
                        {
                            String app_message = "Current sentence is already binded to : " + afterMapn[0];
                            String appString1 = ", ";
                            String appString2 = ".";
                            for (int n = 1; n < afterMapn.Count; n++)
                            {
                                app_message = app_message + appString1 + afterMapn[n];
                            }
                            app_message = app_message + appString2;
                            MessageBox.Show(app_message, "User Info", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            this.check_is_ok = true;
                        }
                        else if (k == 1)
                        {
                            String app_message = "Current sentence is already binded to : " + afterMapn[0];
                            MessageBox.Show(app_message, "User Info", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return false;
                        }
                    }
                    // Only the first exact match is checked.
                    break;
                }
                else
                {
                    // A LIKE hit that differs from the typed sentence does not block it.
                    this.check_is_ok = true;
                }
            }
            // No stored sentence is the same, so it is bound to none of the selected applications.
            if (afterMapy.Count + afterMapn.Count == 0)
                afterMapy.AddRange(AddSentence.ApplicationPage.selectedApps);
            // Every path that reaches this line returns true, whatever the loop set.
            this.check_is_ok = true;
            return this.check_is_ok; ;
        }
        #endregion

        #region Update database with changes
        /// <summary>
        /// Finds the id of the old sentence shown in textBox4 and renames it to complSent in both
        /// mapping and app_description.
        /// </summary>
        private void UpdateDB()
        {
            #region Create list
            sentenceID = new List<int>();
            #endregion
            try
            {
                sentenceID.AddRange(DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = '" + MySqlHelper.EscapeString(textBox4.Text) + "';", UpdateSentSelection.con));
                // The two updates run separately, so if the second fails the first stays applied.
                DB_Handle.Update("UPDATE mydb.mapping SET descr_name='" + MySqlHelper.EscapeString(complSent) + "' WHERE descr_id = " + sentenceID[0] + ";", UpdateSentSelection.con);
                DB_Handle.Update("UPDATE mydb.app_description SET descr_name='" + MySqlHelper.EscapeString(complSent) + "' WHERE descr_id = " + sentenceID[0] + ";", UpdateSentSelection.con);
            }
            #region catch exceptions
            catch (MySqlException ex)
            {
                throw ex;
            }
            #endregion
        }
        #endregion

        #region   FillCmbox1andCmbox2
        /// <summary>
        /// Points combo2 at the grammar actions or at the gesture words, depending on the text
        /// chosen in combo1. Any other choice leaves combo2 unchanged.
        /// </summary>
        private void FillCombo(ComboBox combo1, ComboBox combo2)
        {
            /* gestures in array */
            this.gestures = new List<string>();
            // Each gesture ends in a space, so a gesture appended to textBox1 is followed by a
            // separator.
            this.gestures.Add("up ");
            this.gestures.Add("down ");
            this.gestures.Add("left ");
            this.gestures.Add("right ");
            /* fill actions combo box */
            String str = combo1.SelectedItem.ToString();
            if (str == "Actions (speech)")
            {                                                   /*      Actions       */
                combo2.ItemsSource = GetList_2_fromXML;
            }
            if (str == "Gestures")
            {                                                 /*      Gestures       */
                combo2.ItemsSource = gestures;
            }
        }
        #endregion

        #region MainCmds

        /*    Selection Changed    */
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Refreshes the word list of every active slot, not only the first.
            if (label6.IsEnabled) FillCombo(this.comboBox1, this.comboBox2);
            if (label1.Visibility == Visibility.Visible) FillCombo(this.comboBox3, this.comboBox4);
            if (label3.Visibility == Visibility.Visible) FillCombo(this.comboBox5, this.comboBox6);
        }
        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Later visible slots override earlier ones: with slot three shown, str2 takes
            // comboBox6's pick when it has one.
            if (label6.IsEnabled) if (comboBox2.SelectedItem != null) str2 = comboBox2.SelectedItem.ToString();
            if (label1.Visibility == Visibility.Visible) if (comboBox4.SelectedItem != null) str2 = comboBox4.SelectedItem.ToString();
            if (label3.Visibility == Visibility.Visible) if (comboBox6.SelectedItem != null) str2 = comboBox6.SelectedItem.ToString();
        }

        /*      ATTENTION!!! only for button MoreCmd!!!    */
        public void OnClose_AddMoreCmd(object sender, EventArgs e)
        {
            // A fresh page resets every slot and instance field; the static fields keep their
            // values.
            NavigationService.Navigate(new UpdateSent());
        }

        /*      Check sentence cb 1 and 2,   -> Add to  Sentence         */
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            if (str2 != null)
            {
                textBox1.AppendText(str2);
                // Locks the slot just used so its word cannot change after it is appended.
                comboBox1.IsEnabled = false; comboBox2.IsEnabled = false; this.button3.IsEnabled = false;
                this.view2.Visibility = Visibility.Visible;

                str2 = null;
                // A visible label1 means slot two is in use, so this click has added to it and it
                // is locked in turn.
                if (label1.Visibility == Visibility.Visible)
                {
                    comboBox3.IsEnabled = false; comboBox4.IsEnabled = false; this.button7.IsEnabled = false;
                    this.view3.Visibility = Visibility.Visible;
                }
                if (label3.Visibility == Visibility.Visible)
                {
                    comboBox5.IsEnabled = false; comboBox6.IsEnabled = false; this.button10.IsEnabled = false;
                    this.view4.Visibility = Visibility.Visible;
                }
                // After the first word, button1 looks active again.
                this.button1.Focusable = true;
                this.button1.Foreground = Brushes.Black;
            }
            else
                MessageBox.Show("Make a choise first!");
        }

        /*      More Command to sentence                    */
        private void MoreCommand_button_Click(object sender, RoutedEventArgs e)
        {
            if (this.view2.Visibility == Visibility.Visible) { this.label1.Visibility = Visibility.Visible; this.comboBox3.Visibility = Visibility.Visible; this.comboBox4.Visibility = Visibility.Visible; this.button7.Visibility = Visibility.Visible; }
            else { MessageBox.Show("Add this command...then add a new one!"); return; }
            // If slot two has not been added yet, the first such click passes silently through cnt
            // and later ones warn.
            if (this.view3.Visibility == Visibility.Visible) { this.label3.Visibility = Visibility.Visible; this.comboBox5.Visibility = Visibility.Visible; this.comboBox6.Visibility = Visibility.Visible; this.button10.Visibility = Visibility.Visible; }
            else { if (cnt == 0) cnt++; else MessageBox.Show("Add this command...then add a new one!"); }
        }

        private void ClearSentTxtbox(object sender, RoutedEventArgs e)
        {
            // Reloading the page is how the sentence and all slots are cleared.
            NavigationService.Navigate(new UpdateSent());
        }

        private void AddCommand_Click(object sender, RoutedEventArgs e)
        {
            AddCommandWindow win = new AddCommandWindow();
            // When the window closes, OnClose_AddMoreCmd reloads the page, so the grammar file is
            // read again. Show does not block, so this handler returns at once.
            win.Closed += new EventHandler(this.OnClose_AddMoreCmd);
            win.Show();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Requires some text and rejects the state where only slot one has been added (view2
            // shown, view3 hidden).
            if (this.textBox1.Text.Length > 0 && !(this.view2.Visibility == Visibility.Visible && this.view3.Visibility == Visibility.Hidden))
            {
                // The check runs before the view3 test, so its message boxes appear even when the
                // update is then skipped. Any false result lands on the "already exists" message.
                if (this.Check_Sentence_from_DB() && this.view3.Visibility == Visibility.Visible)
                {
                    this.UpdateDB();
                    NavigationService.Navigate(new WpfAppTest.Pages.LoginPage());
                }
                else
                {
                    this.button1.Focusable = false;
                    this.button1.Foreground = Brushes.Gray;
                    MessageBox.Show("Sentence already exists!\n Please compose another one");
                }
            }
            else { MessageBox.Show("!!! Add at least two word in Sentence !!!"); return; }
        }

        /// <summary>
        /// Returns to the selection page without saving.
        /// </summary>
        private void button4_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new UpdateSentSelection());
        }
        #endregion
    }
}
