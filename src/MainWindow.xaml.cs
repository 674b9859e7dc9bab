using System;
using System.Windows;
using Microsoft.Kinect;
using WpfAppTest.Kinect_Managers;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Drawing;
using System.Windows.Media.Animation;
using WpfAppTest.Proj_folder;
using WpfAppTest.Pages;
using WpfAppTest.CustomizeSentence.AddSentence;
using WpfAppTest.AvailableCmds;

namespace WpfAppTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        //create event hanlder objs for InterChange
        public event PropertyChangedEventHandler PropertyChanged;

        //declare notifyIcon
        System.Windows.Forms.NotifyIcon MyNotifyIcon;
        //create instance of avaialableCommands window
        AvCommands win1;

        //declare obj for DB connection
        public static MySqlConnection con;
        /// <summary>
        /// Static, so the value survives page navigation. This class only ever sets it to 1, just
        /// before showing LoginPage from the User menu.
        /// </summary>
        public static int loginCheck = 0;

        //create obj for Kinect_Device class
        Kinect_Device dev;

        public MainWindow()
        {
            InitializeComponent();
        }

        //window loaded event handler
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The constructor picks the first connected sensor into the static
            // Kinect_Device.ksensor, or leaves it null and shows a message.
            dev = new Kinect_Device();

            //check whether thekinect device is started or stopped
            if (Kinect_Device.ksensor != null)
            {
                //notifyIcon declaration
                MyNotifyIcon = new System.Windows.Forms.NotifyIcon();
                // The icon path is built from the project folder. A missing icon file throws here,
                // before the sensor is started or the login page is shown.
                MyNotifyIcon.Icon = new System.Drawing.Icon(Project_folder.GetProject_folder() + "\\iconstest\\Thumbs-up.ico");
                MyNotifyIcon.Visible = true;
                // Double-clicking the tray icon is the only way back once the window is minimized,
                // because minimizing also removes it from the taskbar.
                MyNotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(Restore_Window);

                //start kinect device and navigate to LoginPage
                dev.Start();
                // The login page is shown only when a sensor was found. Without one the frame
                // stays empty and the menu handlers find LoginPage.loggedInPage unset.
                _mainFrame.Navigate(new LoginPage());
            }
            else
            {
            }
        }

        //window closed handler
        private void Window_Closed(object sender, CancelEventArgs e)
        {
            //check for state of available commands window before closing as this window is an 
            //independent window
            if (win1 != null && ((win1.WindowState == System.Windows.WindowState.Normal)
                || (win1.WindowState == System.Windows.WindowState.Minimized)
                || (win1.WindowState == System.Windows.WindowState.Maximized)))
                win1.Close();

            //take the tray icon down
            if (MyNotifyIcon != null)
                MyNotifyIcon.Dispose();

            //stop kinect device
            dev.Stop();
        }

        //handler for restoring window when minimized
        private void Restore_Window(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Setting WindowState raises Window_StateChanged, which hides the tray icon and puts
            // the window back in the taskbar.
            WindowState = System.Windows.WindowState.Normal;
        }

        //window state changed event handler 
      //used to notification popup and icon on tray when window is minimized
        private void Window_StateChanged(object sender, EventArgs e)
        {
            // MyNotifyIcon is created only when a sensor was found, so without a sensor minimizing
            // does nothing special.
            if (MyNotifyIcon == null)
                return;

            if (WindowState == System.Windows.WindowState.Minimized)
            {
                ShowInTaskbar = false;
                MyNotifyIcon.BalloonTipTitle = "Minimize Sucessful";
                MyNotifyIcon.BalloonTipText = "Double click to restore";
                // The timeout is given in milliseconds.
                MyNotifyIcon.ShowBalloonTip(400);
                MyNotifyIcon.Visible = true;
            }
            else if (this.WindowState == System.Windows.WindowState.Normal)
            {
                MyNotifyIcon.Visible = false;
                ShowInTaskbar = true;
            }
        }

        //method to navigate to LogInPage and disable menu items
        private void NavigateToLoginPage()
        {
            menuHome.IsEnabled = false;
            menuCustomize.IsEnabled = false;
            menuUser.IsEnabled = false;
            _mainFrame.Navigate(new LoginPage());
        }

        //click event for home button
        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
                _mainFrame.Navigate(new MainPage());
        }

        //click event for add sentence
        private void Add_Sentence_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
                _mainFrame.Navigate(new CustomizeSentence.AddSentence.ApplicationPage());
        }

        //click event for delete sentence
        private void Delete_sent_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
                _mainFrame.Navigate(new CustomizeSentence.DeleteSentence.DeletePage());
        }

        //click event for update sentence
        private void Update_sent_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
                _mainFrame.Navigate(new CustomizeSentence.UpdateSentence.UpdateSentSelection());
        }

        //click event for object infomation under user menu item
        private void UserObjInfo(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
            {
            //change value of loginCheck to 1 for displaying the name of the logged in user
            //otherwise it shows object name
                loginCheck = 1;
                // loginCheck must be set before navigating, so the page shown here sees 1.
                _mainFrame.Navigate(new LoginPage());
            }
        }

        //click event for logging in as different user
        private void SignAssDiffUser_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
            {
                //show message box asking confirmation
                if (System.Windows.MessageBox.Show("Are you sure you to Login as different user?!", "Confirmation",
                MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The new LoginPage is constructed while loggedInPage is still set; it is
                    // cleared only after Navigate returns.
                    _mainFrame.Navigate(new LoginPage());
            //change original instance of LoginPage to null
                    LoginPage.loggedInPage = null;
                }
                else
                {
                }
            }
        }
        
        //click event for available concise commands (under Help menu)
        private void Available_Click(object sender, RoutedEventArgs e)
        {
            //check if logged In
            if (LoginPage.loggedInPage != null)
            {
                // Each click opens a new window in place of the one before, which win1 held, so
                // the open one is closed with the main window.
                if (win1 != null)
                    win1.Close();
                win1 = new AvCommands();
                win1.Show();
            }
        }
        
        //click for About (under Help menu)
        private void About_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show("Speech Control\n\nDrives Windows programs by Kinect speech and gestures: " +
                "a stored sentence of spoken words and gestures runs the action it is mapped to on its application " +
                "(open, close, next, previous, play, stop). Customize adds, deletes and updates the sentences.",
                "About", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        //declare method for notfiy propertychanged event
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
