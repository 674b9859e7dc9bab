/*
 * The home page shows the colour image and sends spoken words and gesture names, one at a time, to
 * a Sentence_Gatherer. When a stored sentence is complete, the page hands it to
 * Action_Sentence_Accumulator. That object's events then set the numbered choice list. Page_Loaded
 * opens the connection and subscribes to all three sources, and Page_Unloaded undoes each step.
 * The static spchRec would otherwise keep calling a page that is no longer shown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MySql.Data.MySqlClient;
using WpfAppTest.Action_Sent_Accumulator;
using WpfAppTest.Context_Information_Manager;
using WpfAppTest.Gesture_Rec;
using WpfAppTest.Kinect_Managers;
using WpfAppTest.Kinect_Speech;

namespace WpfAppTest.Pages
{
    /// <summary>
    /// The home page: shows the colour image, gathers spoken words and gestures into a stored
    /// sentence and hands it to Action_Sentence_Accumulator, and tilts the sensor.
    /// </summary>
    public partial class MainPage : Page
    {
        /// <summary>
        /// Open only between Page_Loaded and Page_Unloaded, and shared with the gatherer built
        /// alongside it.
        /// </summary>
        MySqlConnection con;
        /// <summary>
        /// Rebuilt on each load, so a sentence left half heard is dropped when the page is shown
        /// again.
        /// </summary>
        Sentence_Gatherer gatherer;
        Gesture_Recognition gestRec;
        /// <summary>
        /// Created once per page, while its handler is added on load and removed on unload, so it
        /// never fires twice.
        /// </summary>
        Action_Sentence_Accumulator accumulator = new Action_Sentence_Accumulator();
        Angle_Degrees_Class angle = new Angle_Degrees_Class();

        public MainPage()
        {
            InitializeComponent();

            colorImage.Source = Kinect_Device.rgbMan.getimage_Source();
            angleLabel.Content = "Angle: " + angle.Get_current_angle;
        }

        // Listens only while shown, so that a page left in the frame's journal does not act too.
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);
            gatherer = new Sentence_Gatherer(con);

            gestRec = new Gesture_Recognition();
            gestRec.PropertyChanged += gestRec_PropertyChanged;
            Kinect_Audio_Manager.spchRec.PropertyChanged += spchRec_PropertyChanged;
            accumulator.PropertyChanged += accumulator_PropertyChanged;
        }

        // Speech and skeleton events arrive on the sensor's threads, so the word is handed to the
        // page's own thread.
        private void spchRec_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                // The static word is copied before dispatching, because a later recognition can
                // overwrite it before the queued call runs.
                string word = Speech_Recognition.recostring;
                Dispatcher.BeginInvoke(new Action(() => TakeWord(word)));
            }
        }

        private void gestRec_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A gesture arrives under its name as PropertyName, and the gatherer takes it like a
            // spoken word.
            Dispatcher.BeginInvoke(new Action(() => TakeWord(e.PropertyName)));
        }

        private void TakeWord(string word)
        {
            heardBox.Text = word;
            // Null until a stored sentence has taken every word heard so far. A word that no
            // candidate takes restarts the search with the next word.
            string completeSent = gatherer.AddWord(word);
            if (completeSent != null)
                accumulator.ChooseAction(completeSent);
        }

        private void accumulator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch (e.PropertyName)
                {
                    case "apps to open":
                        // Numbered from 1 in userApps order. With the apps Google Chrome and
                        // Paint, the list shows "1. Google Chrome" and "2. Paint".
                        choiceList.ItemsSource = LoginPage.userApps.Select((app, i) => (i + 1) + ". " + app).ToList();
                        break;
                    case "apps to handle":
                        // The keys are already 1, 2, ..., as FillActiveApps numbered the running
                        // applications.
                        choiceList.ItemsSource = Process_Handle.activeProcessDict.Select(kv => kv.Key + ". " + kv.Value).ToList();
                        break;
                    case "action done":
                        choiceList.ItemsSource = null;
                        break;
                }
            }));
        }

        private void SetAngle_Click(object sender, RoutedEventArgs e)
        {
            angle.Set_button(angleBox.Text);
            // Shows the angle as the class reports it after the change, not the text that was
            // typed.
            angleLabel.Content = "Angle: " + angle.Get_current_angle;
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            gestRec.stop_Gesture_Recognition();
            gestRec.PropertyChanged -= gestRec_PropertyChanged;
            Kinect_Audio_Manager.spchRec.PropertyChanged -= spchRec_PropertyChanged;
            accumulator.PropertyChanged -= accumulator_PropertyChanged;
            // Last, after the handlers are gone, so no queued word reaches the gatherer with a
            // closed connection.
            DB_Handle.CloseConnection(con);
        }
    }
}
