using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using MySql.Data.MySqlClient;
using WpfAppTest.Pages;

namespace WpfAppTest.Context_Information_Manager
{
    /// <summary>
    /// Tells which application has the focus, and which applications of mydb.applications run
    /// with a main window, numbered from 1 so that the user can pick one by a spoken number.
    /// </summary>
    class Process_Handle
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// 1, 2, ... to display name, as the home page shows them.
        /// </summary>
        public static Dictionary<int, string> activeProcessDict = new Dictionary<int, string>();

        /// <summary>
        /// Process name to display name.
        /// </summary>
        public static Dictionary<string, string> activeProcessDict1 = new Dictionary<string, string>();

        /// <summary>
        /// The process name of the foreground window.
        /// </summary>
        public string GetFocusedApp()
        {
            uint processId;
            GetWindowThreadProcessId(GetForegroundWindow(), out processId);
            return Process.GetProcessById((int)processId).ProcessName;
        }

        public void GetActiveApps()
        {
            FillActiveApps("SELECT app_name, app_display_name FROM mydb.applications ORDER BY app_id;");
        }

        /// <summary>
        /// Only the applications that the sentence is mapped to.
        /// </summary>
        public void GetActiveApps(string completeSent)
        {
            FillActiveApps("SELECT DISTINCT a.app_name, a.app_display_name FROM mydb.applications a" +
                " JOIN mydb.mapping m ON m.app_id = a.app_id WHERE m.descr_name = @sentence ORDER BY a.app_id;",
                new MySqlParameter("@sentence", completeSent));
        }

        private void FillActiveApps(string queryString, params MySqlParameter[] parameters)
        {
            activeProcessDict = new Dictionary<int, string>();
            activeProcessDict1 = new Dictionary<string, string>();

            MySqlConnection con = DB_Handle.OpenConnectinon(LoginPage.DB_pass);
            MySqlCommand cmd = new MySqlCommand(queryString, con);
            cmd.Parameters.AddRange(parameters);
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string appName = reader.GetString(0);
                    if (Process.GetProcessesByName(appName).Any(p => p.MainWindowHandle != IntPtr.Zero))
                    {
                        activeProcessDict1[appName] = reader.GetString(1);
                        activeProcessDict[activeProcessDict.Count + 1] = reader.GetString(1);
                    }
                }
            }
            DB_Handle.CloseConnection(con);
        }
    }
}
