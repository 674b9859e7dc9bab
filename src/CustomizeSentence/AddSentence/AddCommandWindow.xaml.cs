/*
 * Lets the user add a custom speech action word to the grammar file through a small window. Each
 * combo box selection is copied into str1. The Add button proceeds only when str1 is the speech
 * option and the text box holds something other than its prompt text and blank space. Accepted
 * text is kept in the static userCommand and written as a new item into Grammar1.xml under the
 * project folder, and then the window closes. Two window-level handlers make a first click into
 * any text box focus it and select all of its text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;

namespace WpfAppTest.CustomizeSentence.AddSentence
{
    /// <summary>
    /// Interaction logic for AddCommandWindow.xaml
    /// </summary>
    
    public partial class AddCommandWindow : System.Windows.Window
    {
        /// <summary>
        /// Static, so the last accepted command can still be read by other code after the window
        /// closes; it stays null until Add succeeds.
        /// </summary>
        public static string userCommand = null;
        /// <summary>
        /// AddButton_Click compares str1 to the first entry exactly, so this text and that check
        /// must change together.
        /// </summary>
        List<string> comboboxOptions = new List<string>() { "Actions (speech)", "Gestures" };
        
        public AddCommandWindow()
        {
            InitializeComponent();
            
            //combo items
            comboBox1.ItemsSource = comboboxOptions;
            
            //textBox
            this.AddHandler(TextBox.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            // Both handlers are registered with handledEventsToo set to true, so they still run
            // when a TextBox has already handled the event itself.
            this.AddHandler(TextBox.GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);

        }

        private string str1;

        /// <summary>
        /// Walks up the visual tree from the clicked element to the nearest TextBox. Marking the
        /// click handled keeps the TextBox from placing the caret, so the select-all done on focus
        /// is not undone.
        /// </summary>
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

        private void AddButton_Click(object sender, RoutedEventArgs e)   //add button click
        {
            // str1 stays null until the combo box selection changes, so pressing Add before
            // choosing a type lands in the final else.
            if (str1=="Actions (speech)")
            {
                if ((comboBox1.SelectedItem != null) && (textBox1.Text != "Add your own command here") && (textBox1.Text.Trim() != ""))
                {
                    userCommand = textBox1.Text;

                    // "open" is stored as the item text "open ", as the gestures are, so that
                    // words appended to a sentence stay one space apart.
                    AddToXMLGrammar(userCommand + " ");

                    this.Close();
                }
                else
                {
                    MessageBox.Show("Correct TYPE or Command word !!!");
                }
            }
            else
            {
                MessageBox.Show("...only actions available");
            }
        }

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            str1 = comboBox1.SelectedItem.ToString();
        }

        private void AddToXMLGrammar(string userActionWord)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            doc.Load(Proj_folder.Project_folder.GetProject_folder() + @"\GrammarsXML\Grammar1.xml");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("nmsp", "http://www.w3.org/2001/06/grammar");

            // Selects the one-of list inside the rule whose id is actions. The nmsp prefix is
            // bound to the SRGS grammar namespace above because an unprefixed XPath name would not
            // match the namespaced elements.
            string xpath = "/nmsp:grammar/nmsp:rule[@id='actions']/nmsp:one-of";
            foreach (System.Xml.XPath.XPathNavigator nav in doc.CreateNavigator().Select(xpath, nsmgr))
            {
                XmlWriter writer = nav.AppendChild();
                writer.WriteElementString("item", userActionWord);
                // The new item element is added to the document when the writer is closed, so this
                // must happen before Save; break stops after the first matching list.
                writer.Close();
                break;
            }

            // Overwrites the same file that was loaded above.
            doc.Save(Proj_folder.Project_folder.GetProject_folder() + @"\GrammarsXML\Grammar1.xml");
        }
    }
}
