/*
 * Page where the user composes the sentence text; two expanders show the first selected
 * application and the chosen action. Typed words are appended to textBox1, each followed by one
 * space. Clear restarts by opening a new PageTypeSentennce, and Back returns to SelectActionPage.
 * Next stores the trimmed sentence in the static complSent. It opens AddSntValidationPage only
 * when no row in sentences matches that text. LoadXMLGrammarToComboboxes reads item texts from
 * Grammar1.xml into two lists read through private properties. The text box focus handlers work as
 * in AddCommandWindow.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using MySql.Data.MySqlClient;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for PageTypeSentence2.xaml
    /// </summary>
    public partial class PageTypeSentence2 : System.Windows.Controls.Page
    {
        private List<string> list1FromXML = new List<string>();
        private List<string> list2FromXML = new List<string>();
        private List<string> checklist = new List<string>();
        private bool check_is_ok = false;
        public static string complSent;
        

        public PageTypeSentence2()
        {
            InitializeComponent();

            progressBar1.Value = 55;

            expander1.IsExpanded = true;
            // Needs ApplicationPage.selectedApps to hold at least one entry, which ApplicationPage
            // ensures before it navigates onward.
            expander1.Content = ApplicationPage.selectedApps[0];

            expander2.IsExpanded = true;
            expander2.Content = SelectActionPage.actionName;

            //textBox
            this.AddHandler(TextBox.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            this.AddHandler(TextBox.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            
        }

        private List<string> GetList_1_fromXML
        {
            get { return list1FromXML; }
        }

        private List<string> GetList_2_fromXML
        {
            get { return list2FromXML; }
        }

        private void LoadXMLGrammarToComboboxes()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(Proj_folder.Project_folder.GetProject_folder() + @"\GrammarsXML\Grammar1.xml");

                XmlNodeList attributeNodes = doc.GetElementsByTagName("item");
                foreach (XmlNode attributeNode in attributeNodes)
                {
                    // Sorts each item by the tag name of its parent element: apps goes to the
                    // first list, actions to the second, and anything else is skipped. The lists
                    // are never cleared, so a second call appends the same texts again.
                    if (attributeNode.SelectSingleNode("..").Name == "apps")
                    {
                        list1FromXML.Add(attributeNode.InnerText);
                    }
                    if (attributeNode.SelectSingleNode("..").Name == "actions")
                    {
                        list2FromXML.Add(attributeNode.InnerText);
                    }
                }
                list1FromXML.TrimExcess();
                list2FromXML.TrimExcess();
            }
            catch (XmlException exceptionMessage)
            {
                throw exceptionMessage;
            }
        }



        /// <summary>
        /// Returns true when the trimmed text matches no stored sentence. complSent is set before
        /// the query runs, so it holds the text even when the sentence is rejected.
        /// </summary>
        private bool Check_Sentence_from_DB()
        {
            complSent = textBox1.Text.Trim();
            
            // EscapeString handles quotes; % and _ are escaped so that LIKE takes them literally.
            checklist = DB_Handle.SelectStrCmd("SELECT snt_name FROM mydb.sentences WHERE snt_name like'" + MySqlHelper.EscapeString(complSent).Replace("%", "\\%").Replace("_", "\\_") + "'", ApplicationPage.con);

            // For example, typing "open mail " when a row "open mail" exists gives one result, so
            // the check fails.
            if (checklist.Count > 0)
            {
                check_is_ok = false;
            }
            else
            {
                check_is_ok = true;
            }

            return check_is_ok;
        }


        private void combobox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any selection change in this combo box or the next one enables Next; nothing checks
            // which item was picked.
            button1.Focusable = true;
            button1.Foreground = Brushes.Black;
        }

        private void comboBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            button1.Focusable = true;
            button1.Foreground = Brushes.Black;
        }


        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;
            while (parent != null && !(parent is TextBox))
                parent = VisualTreeHelper.GetParent(parent);

            if (parent != null)
            {
                var textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // If the text box is not yet focused, give it the focus and
                    // stop further processing of this click event.
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }

        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }

        public static string userActionWord;
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Rejects the prompt text and empty input; text made only of spaces passes. Each word
            // is appended as typed plus one trailing space, so "open" then "mail" gives "open mail
            // ", which the uniqueness check trims.
            if ((textBox2.Text != "Add your own Action word in sentence here") && (textBox2.Text.Length > 0))
            {
                userActionWord = textBox2.Text + " ";
                textBox1.AppendText(userActionWord);
                button1.Focusable = true;
                button1.Foreground = Brushes.Black;
            }
            else
            {
                MessageBox.Show("!!! Type your own word !!!");
            }
        }

        private void ClearSentTxtbox(object sender, RoutedEventArgs e)
        {
            textBox1.Clear();
            button1.Focusable = false;
            button1.Foreground = Brushes.Gray;
            // Clearing is followed by navigation to a fresh PageTypeSentennce, so the greyed
            // button matters only until this page is left.
            this.NavigationService.Navigate(new PageTypeSentennce());
        }

        private void NextButton1_Click(object sender, RoutedEventArgs e)
        {
            // Length counts untrimmed text, so a box holding only spaces passes here and is then
            // checked as an empty string after trimming.
            if (textBox1.Text.Length > 0)
            {
                if (Check_Sentence_from_DB())// check if str exists - unique?
                {
                    this.NavigationService.Navigate(new AddSntValidationPage());
                }
                else
                {
                    button1.Focusable = false;
                    button1.Foreground = Brushes.Gray;
                    MessageBox.Show("Sentence already exists!\n Please compose another one");
                }
            }
            else
            {
                MessageBox.Show("!!! Add at least one word in Sentence !!!");
            }

        }

        private void BackButton4_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new SelectActionPage());
        }
    }
}
