/*
 * Opens a MySQL connection to the local mydb database as root and runs SQL text on it. Every other
 * method builds a MySqlCommand from the caller's string and connection, prepares it, then either
 * executes it or fills a DataTable and returns its first column as a list. Callers get a
 * connection from OpenConnectinon, pass it to the other methods and end with CloseConnection. A
 * failed open and a failed select both return null rather than throwing.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Data;
using System.Windows;

namespace WpfAppTest
{
    /// <summary>
    /// Runs SQL strings on a connection the caller opened. Callers escape any values they put into
    /// the text, or pass them as parameters.
    /// </summary>
    static class DB_Handle
    {
        /*       Connection to database for queries   */     // -> Database : mydb(assistant's)
        public static MySqlConnection OpenConnectinon(String pass)
        {
            // Server, database and user are fixed; only the password comes from the caller.
            string server = "localhost";                                                      //location of database
            string database = "mydb";
            string uid = "root";                                                             // username of database
            string password = pass;                                                         //database's password
            // With pass "x" the result is SERVER=localhost;DATABASE=mydb;UID=root;PASSWORD=x;.
            string strcnxn = "SERVER=" + server + ";" + "DATABASE=" + database +
            ";" + "UID=" + uid + ";" + "PASSWORD=" + password + ";";

            MySqlConnection sqlconn = null;                                                  //root variable

            try
            {
                sqlconn = new MySqlConnection(strcnxn);
                sqlconn.Open();                                                              //database is open
                return sqlconn;
            }
            catch (MySqlException)
            {
                // Any MySqlException on open is reported as a wrong password. The null return
                // means callers must check before using the connection.
                MessageBox.Show("Wrong pass..try again", "User Alert", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return null;
            }
        }

        /*       close connection with database       */
        public static void CloseConnection(MySqlConnection conn)
        {
            // Accepts null, so a failed OpenConnectinon result can be passed straight in.
            if (conn != null)
            {
                conn.Close();                                                                 //database is close
            }
        }

        /*       query for alter description       */
        public static void Alter(string queryString, MySqlConnection conn)
        {
            MySqlCommand cmd = null;                                                          //root variable

            // Alter shows errors in a message box. Insert, Update and Delete write them to the
            // console and wait on Console.Read; Insert also tells the caller by returning false.
            // None of them lets a MySqlException reach the caller.
            try
            {
                cmd = new MySqlCommand(queryString, conn);
                // Alter, Update and Delete take no parameters, so every value must already be in
                // the query text.
                cmd.Prepare();
                cmd.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /*       insert description/app into tables        */
        public static bool Insert(string queryString, MySqlConnection conn, params MySqlParameter[] parameters)
        {
            MySqlCommand cmd = null;                                                          //root variable

            try
            {
                cmd = new MySqlCommand(queryString, conn);
                // Because of params, callers may pass no parameters; an empty array adds none.
                cmd.Parameters.AddRange(parameters);
                cmd.Prepare();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                // Console.Read blocks the calling thread until console input arrives or the input
                // stream ends.
                Console.Read();
                return false;
            }
        }

        /*       update description/app in tables        */
        public static void Update(string queryString, MySqlConnection conn)
        {
            MySqlCommand cmd = null;                                                          //root variable

            try
            {
                cmd = new MySqlCommand(queryString, conn);
                cmd.Prepare();
                cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                Console.Read();
            }
        }

        public static void Delete(string queryString, MySqlConnection conn)
        {
            MySqlCommand cmd = null;                                                          //root variable

            try
            {
                cmd = new MySqlCommand(queryString, conn);
                cmd.Prepare();
                cmd.ExecuteNonQuery();
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                Console.Read();
            }
        }

        /// <summary>
        /// Returns the first column of every row as text, an empty list when no row matches, or
        /// null on a MySqlException.
        /// </summary>
        public static List<string> SelectStrCmd(string queryString, MySqlConnection conn, params MySqlParameter[] parameters)
        {
            MySqlCommand cmd = null;                                                          //root variable

            try
            {
                cmd = new MySqlCommand(queryString, conn);
                cmd.Parameters.AddRange(parameters);
                cmd.Prepare();

                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable();

                // Fill opens the connection itself if it is closed and restores that state
                // afterwards.
                da.Fill(dt);

                List<String> list = new List<string>();
                foreach (DataRow dr in dt.Rows)
                {
                    // Only column 0 is read; a NULL cell becomes an empty string through
                    // DBNull.ToString.
                    list.Add(dr[0].ToString());
                }

                int i;
                // Echoes each value to the console; the result is unchanged.
                for (i = 0; i < list.Count; i++)
                    Console.WriteLine(list[i]);

                return list;
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                // Unlike Insert, this does not wait on Console.Read. Null, not an empty list,
                // marks the failure, so callers must check before using Count or an index.
                return null;
            }
        }
        /// <summary>
        /// Same flow as SelectStrCmd, but converts column 0 to int.
        /// </summary>
        public static List<int> SelectIntCmd(string queryString, MySqlConnection conn, params MySqlParameter[] parameters)
        {
            MySqlCommand cmd = null;                                                          //root variable

            try
            {
                cmd = new MySqlCommand(queryString, conn);
                cmd.Parameters.AddRange(parameters);
                cmd.Prepare();

                MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                DataTable dt = new DataTable();

                da.Fill(dt);

                List<int> list = new List<int>();
                foreach (DataRow dr in dt.Rows)
                {
                    // Converts any integer column, e.g. the 64-bit result of COUNT(*).
                    list.Add(Convert.ToInt32(dr[0]));
                }

                int i;
                for (i = 0; i < list.Count; i++)
                    Console.WriteLine(list[i]);

                return list;
            }
            catch (MySqlException ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }
    }
}
