using System;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WpfAppTest.Tests
{
    /// <summary>
    /// A connection to mydb as tests/run.sh loads it, opened here as DB_Handle.OpenConnectinon
    /// (it shows a WPF message box on failure) does not run under Mono.
    /// </summary>
    static class Db
    {
        public static MySqlConnection Open()
        {
            var con = new MySqlConnection("SERVER=localhost;DATABASE=mydb;UID=root;PASSWORD=" +
                (Environment.GetEnvironmentVariable("DB_ROOT_PASSWORD") ?? "mydbpass") + ";");
            con.Open();
            return con;
        }
    }
}
