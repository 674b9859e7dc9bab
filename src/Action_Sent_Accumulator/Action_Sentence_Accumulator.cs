using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Kinect;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using WpfAppTest.Kinect_Speech;
using System.Media;
using System.Diagnostics;
using WpfAppTest.Proj_folder;
using WpfAppTest.Context_Information_Manager;
using System.Threading;
using MySql.Data.MySqlClient;
using WpfAppTest.Pages;
using WpfAppTest.Kinect_Managers;
using System.Windows.Forms;

namespace WpfAppTest.Action_Sent_Accumulator
{
    /// <summary>
    /// Maps a recognised sentence to an action through its short command in the database. When the
    /// target application is not the focused one, it raises "apps to handle" or "apps to open". It
    /// then waits for the next spoken number on spchRec.PropertyChanged, and each wait handler
    /// detaches itself after one recognition.
    /// </summary>
    class Action_Sentence_Accumulator
    {
        // make call to user32.dll to get focused app
        [DllImport("user32.dll")]
        private static extern int GetForegroundWindow();
        
        //make call to user32.dll to set to focus on window
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        
        //make call to user32.dll to restore minimized window
        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr handle, int nCmdShow);
        /// <summary>
        /// Win32 nCmdShow value for restoring a minimized window.
        /// </summary>
        private const int SW_RESTORE = 9;

        //create event handler instance for interchange
        public event PropertyChangedEventHandler PropertyChanged;

        //declare objs for using Context_Information_Manager and DB connection
        Process_Handle cim;
        MySqlConnection con;

        //creat List objects
        List<string> appToOpen;
        List<string> listScom;
        List<int> listdescrId;

        /// <summary>
        /// Static; HandlerAction writes it for every entry it visits, not only the matching one.
        /// </summary>
        public static string processName;

        string focused_App;

        /// <summary>
        /// Starts false, and every case sets it back to false after use, so each command begins
        /// with it false.
        /// </summary>
        bool focuseFlag = false;

        //declare handler
        IntPtr handle;

        //constructor-should be empty
        public Action_Sentence_Accumulator()
        {
        }

        //method to query the DB and get the Shot_comment value for a sentence
        void GetShortCommand(string completeSent)
        {
            //open connection with Db
            con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);

            //instantiate list objs
            listScom = new List<string>();
            // An unknown sentence leaves listdescrId, and so listScom, empty.
            listdescrId = new List<int>();

            try
            {
                //query the Db and get the descr id and short comment
                listdescrId.AddRange(DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE" +
                                " descr_name =" + "'" + MySqlHelper.EscapeString(completeSent ?? "") + "';", con));

                // Only the first matching descr_id is used; any further rows are ignored.
                if (listdescrId.Count > 0)
                    listScom.AddRange(DB_Handle.SelectStrCmd("SELECT descr_short_comment FROM mydb.mapping WHERE" +
                                " descr_id = " + listdescrId[0] + ";", con));
            }
            finally
            {
                //close connection with DB
                DB_Handle.CloseConnection(con);
            }
        }

        //method to control action of the sentence based on short command
        public void ChooseAction(string completeSent)
        {
            //instantiate cim obj
            cim = new Process_Handle();

            //method call to get short comand
            GetShortCommand(completeSent);
            // A sentence with no description or no mapping row has no action.
            if (listScom.Count == 0)
                return;

            //if "open" this is not fixed to a single application, rather it is dynamic based on the handling of 
            //static images taken on each call to Kinect
            //these apps are then returned from the DB to open the selected one(numbered image)
            if (listScom[0].Equals("Open"))
            {
                //notify create for multiple case of applications for image-sentence mapping
                NotifyPropertyChanged("apps to open");
                // Attached here once per "Open" command; the handler removes itself after the
                // first "recostring" change.
                Kinect_Audio_Manager.spchRec.PropertyChanged += open_audioMan_PropertyChanged;
            }
            else
            {
                //get the currently focused app
                focused_App = cim.GetFocusedApp();

                //switch on the short command string
                switch (listScom[0])
                {
                    //get the active apps, all of them for Close, else those the sentence is mapped to
                    case "Close":
                        cim.GetActiveApps();
                        ActOnFocusedApp(General_Close_App, close_audioMan_PropertyChanged);
                        break;

                    case "Next":
                        cim.GetActiveApps(completeSent);
                        ActOnFocusedApp(General_Next_right, nextRight_audioMan_PropertyChanged);
                        break;

                    case "Previous":
                        cim.GetActiveApps(completeSent);
                        ActOnFocusedApp(General_Next_left, nextLeft_audioMan_PropertyChanged);
                        break;

                    case "Play":
                        cim.GetActiveApps(completeSent);
                        ActOnFocusedApp(General_Play_in, playIn_audioMan_PropertyChanged);
                        break;

                    case "Stop":
                        cim.GetActiveApps(completeSent);
                        ActOnFocusedApp(General_Stop_out, stopOut_audioMan_PropertyChanged);
                        break;

                    //for the applications, standard process name and handle gathered from the command completeSent is executed
                    //these application are currently the only ones set; this can be changed easily
                    case "OpenChrome":
                        // A bare process name is resolved by the shell; a start failure shows the
                        // not-installed alert in General_Open_App.
                        General_Open_App("chrome");
                        break;

                    case "OpenPaint":
                        General_Open_App("mspaint");
                        break;
                }
            }
        }

        //method to act on the focused app when it is one of the active ones gathered; else the active
        //ones are offered for selection, and handler acts on the chosen one
        void ActOnFocusedApp(Func<string, int> method, PropertyChangedEventHandler handler)
        {
            //check if the current focused app is one of the active one(s)
            //if so, execute the function according to the argument and the focused window
            foreach (KeyValuePair<string, string> kv in Process_Handle.activeProcessDict1)
            {
                // With an empty activeProcessDict1 the loop body never runs and focuseFlag stays
                // false, so nothing is acted on and no selection is offered.
                if (kv.Key.Equals(focused_App))
                {
                    method(focused_App);
                    focuseFlag = false;
                    break;
                }
                else
                    focuseFlag = true;
            }
            //else create for selection of one of the applications present in a static image and 
            //change value of indiactor flag to run another method
            if (focuseFlag)
            {
                // The notification is raised before the handler is attached, so a recognition
                // raised synchronously by a listener would not reach the handler.
                NotifyPropertyChanged("apps to handle");
                focuseFlag = false;
                Kinect_Audio_Manager.spchRec.PropertyChanged += handler;
            }
        }

        #region Open Handler
        public void open_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            appToOpen = new List<string>();

            if (e.PropertyName == "recostring")
            {
                //open connection with Db
                con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);

                // The numbers one to ten select entries of LoginPage.userApps by zero-based index,
                // e.g. "three" selects userApps[2].
                for (int i = 1; i < 11; i++)
                {
                    if (Speech_Recognition.recostring == Number_to_word.NumberToWords(i))
                    {
                        //query Db to get the comlete name of application
                        appToOpen.AddRange(DB_Handle.SelectStrCmd(@"SELECT app_name from mydb.applications" +
                 " where app_display_name = '" + MySqlHelper.EscapeString("" + LoginPage.userApps[i - 1]) + "';", con));

                        //open the corresponding application
                        General_Open_App(appToOpen[0]);
                        break;
                    }
                }
                //close connection with DB
                DB_Handle.CloseConnection(con);
                // Detached even when no number word matched, so the selection is offered once
                // only.
                Kinect_Audio_Manager.spchRec.PropertyChanged -= open_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        //handler or close handle
        #region Close Handler
        public void close_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                // Same one-shot pattern: act on the spoken number, detach, then report "action
                // done".
                HandlerAction(General_Close_App);
                Kinect_Audio_Manager.spchRec.PropertyChanged -= close_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        #region NextRight Handler
        public void nextRight_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                HandlerAction(General_Next_right);
                Kinect_Audio_Manager.spchRec.PropertyChanged -= nextRight_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        #region NextLeft Handler
        public void nextLeft_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                HandlerAction( General_Next_left);
                Kinect_Audio_Manager.spchRec.PropertyChanged -= nextLeft_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        #region Play Handler
        public void playIn_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                HandlerAction( General_Play_in);
                Kinect_Audio_Manager.spchRec.PropertyChanged -= playIn_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        #region Stop Handler
        public void stopOut_audioMan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "recostring")
            {
                HandlerAction(General_Stop_out);
                Kinect_Audio_Manager.spchRec.PropertyChanged -= stopOut_audioMan_PropertyChanged;
                NotifyPropertyChanged("action done");
            }
        }
        #endregion

        #region General command functions
        //used to simulate keystrokes along with VK code obtained from the recognition
        int General_SendKeys(string key1, string key2, string appl)
        {
            // Takes the process name without ".exe". Every instance with a main window receives
            // the keys.
            Process[] Pros = Process.GetProcessesByName(appl);

            foreach (Process proc in Pros)
            {
                handle = proc.MainWindowHandle;

                if (handle != IntPtr.Zero)
                {
                    SetForegroundWindow(handle);
                    // Gives the window 500 ms to take focus before the keys are sent. Otherwise
                    // they may reach the previously focused window. This blocks the calling thread
                    // for that time per instance.
                    System.Threading.Thread.Sleep(500);
                    // SendKeys syntax: "^" is Ctrl, "+" is Shift, braces name a key. For example
                    // ("^+", "TAB") sends "^+{TAB}", i.e. Ctrl+Shift+Tab.
                    System.Windows.Forms.SendKeys.SendWait(key1 + "{" + key2 + "}");
                }
            }
            // Always 0, so the method fits the Func<string, int> taken by HandlerAction.
            return 0;
        }

        //used to open desired application
        public int General_Open_App(string app)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(app);
                var started = Process.Start(startInfo);

                // Null when the start was handed to a running instance.
                handle = started?.MainWindowHandle ?? IntPtr.Zero;
                SetForegroundWindow(handle);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Application is not installed!", "User Alert",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return 0;
        }

        //used to close an application
        public int General_Close_App(string app)
        {
            Process[] requiredProcs = Process.GetProcessesByName(app);

            for (int i = 0; i < requiredProcs.Length; i++)
            {
                // Only asks each main window to close; the application may prompt or refuse.
                // Instances without a main window are left running.
                requiredProcs[i].CloseMainWindow();
            }
            return 0;
        }

        //used to shift screen to next one on the right or iterate through next item
        public int General_Next_right(string app)
        {
            // Process names not listed fall to default, and nothing is sent.
            switch (app)
            {
                case "AcroRd32":
                    General_SendKeys("", "RIGHT", app);
                    break;
                case "wmplayer":
                    General_SendKeys("^", "F", app);
                    break;
                case "chrome":
                    General_SendKeys("^", "TAB", app);
                    break;
                case "firefox":
                    General_SendKeys("^", "TAB", app);
                    break;
                default:
                    break;
            }
            return 0;
        }

        //used to shift screen to next one on the left or iterate through previous one
        public int General_Next_left(string app)
        {
            // Mirror of General_Next_right: Left arrow, Ctrl+B, or Ctrl+Shift+Tab to go to the
            // previous item or tab.
            switch (app)
            {
                case "AcroRd32":
                    General_SendKeys("", "LEFT", app);
                    break;
                case "wmplayer":
                    General_SendKeys("^", "B", app);
                    break;
                case "chrome":
                    General_SendKeys("^+", "TAB", app);
                    break;
                case "firefox":
                    General_SendKeys("^+", "TAB", app);
                    break;
                default:
                    break;
            }
            return 0;
        }

        //used to stop and reset played media
        public int General_Stop_out(string app)
        {
            switch (app)
            {
                case "wmplayer":
                    General_SendKeys("^", "S", app);
                    break;
                default:
                    break;
            }
            return 0;
        }

        //used to play media
        public int General_Play_in(string app)
        {
            switch (app)
            {
                case "wmplayer":
                    General_SendKeys("^", "P", app);
                    break;
                default:
                    break;
            }
            return 0;
        }

        //used for handling the action due to multiple images
        void HandlerAction(Func<string, int> method)
        {
            // A spoken number i picks activeProcessDict[i]. That value is looked up among the
            // values of activeProcessDict1, and the matching key is passed to method. For example,
            // "two" selects entry 2, and its process-name key is acted on.
            for (int i = 1; i < 11; i++)
            {
                if (Speech_Recognition.recostring == Number_to_word.NumberToWords(i))
                {

                    int activeAppKey;
                    string activeApp;
                    string activeApp1;

                    //iterate through the active apps gathered and get the application to be acted upon
                    foreach (KeyValuePair<int, string> kv in Process_Handle.activeProcessDict)
                    {
                        activeAppKey = kv.Key;
                        activeApp = kv.Value;

                        //check if it is contained in the dictionary, if so get the related key ,i.e. actual part of command
                        if (activeAppKey ==i)
                        {
                            foreach (KeyValuePair<string, string> nn in Process_Handle.activeProcessDict1)
                            {
                               processName = nn.Key;
                               activeApp1 = nn.Value;

                                //execute the method passed as a delegate with the actual part of the command
                                if (activeApp == activeApp1)
                                {
                                    method(processName);
                                    break;
                                }
                            }
                            // Keys are unique, so no other entry can have key i.
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        //method to notify change in property
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
