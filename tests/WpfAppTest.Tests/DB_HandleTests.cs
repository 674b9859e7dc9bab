/*
 * xUnit tests that call DB_Handle's statement helpers on a connection from Db.Open. The expected
 * values depend on that database's sample rows. The tests cover reads with and without parameters,
 * failures reported as null or false, and an insert, update and delete round trip that removes its
 * own row.
 */
using System;
using MySql.Data.MySqlClient;
using Xunit;

namespace WpfAppTest.Tests
{
    public class DB_HandleTests
    {
        [Fact]
        public void SelectsReadTheSampleRowsWithAndWithoutParameters()
        {
            using (var con = Db.Open())
            {
                // Rows are returned in query order, so the ORDER BY makes the exact sequence
                // checkable.
                Assert.Equal(new[] { 1, 7, 8 }, DB_Handle.SelectIntCmd(
                    "SELECT descr_id FROM mydb.app_description WHERE descr_name LIKE 'open %' ORDER BY descr_id;", con));
                // A scalar count still comes back as a one-element list, and it agrees with the
                // three ids above.
                Assert.Equal(new[] { 3 }, DB_Handle.SelectIntCmd("SELECT COUNT(*) FROM mydb.app_description WHERE descr_name LIKE 'open %';", con));
                Assert.Equal(new[] { "Google Chrome", "Paint" }, DB_Handle.SelectStrCmd(
                    "SELECT app_display_name FROM mydb.applications a JOIN mydb.permission_mapping pm ON pm.app_id = a.app_id" +
                    " WHERE pm.perm_id = @perm ORDER BY a.app_id;", con, new MySqlParameter("@perm", 2)));
                // The quotes travel as a parameter value, not as SQL, so this name matches no user
                // and the result is an empty list, not every row.
                Assert.Empty(DB_Handle.SelectStrCmd("SELECT user_type FROM mydb.users WHERE user_name = @name;",
                    con, new MySqlParameter("@name", "nobody' OR '1'='1")));
            }
        }

        [Fact]
        public void AFailingStatementGivesNullOrFalse()
        {
            using (var con = Db.Open())
            {
                // A statement that fails gives null rather than throwing, which is distinct from
                // the empty list of a query that matches nothing.
                Assert.Null(DB_Handle.SelectStrCmd("SELECT snt_name FROM mydb.no_such_table;", con));
                Assert.Null(DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE;", con));
                // The sample data makes this insert fail, and Insert reports that as false instead
                // of throwing.
                Assert.False(DB_Handle.Insert("INSERT INTO mydb.mapping (descr_id, app_id, descr_short_comment, descr_name)" +
                    " VALUES (1, 1, 'Open', 'open application');", con));
            }
        }

        [Fact]
        public void ASentenceIsInsertedUpdatedAndDeleted()
        {
            using (var con = Db.Open())
            {
                Assert.True(DB_Handle.Insert("INSERT INTO mydb.app_description (descr_name) VALUES (@name);",
                    con, new MySqlParameter("@name", "stop window")));
                var id = DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_name = 'stop window';", con);
                // The finally deletes the new row even when an assertion fails, so a later run
                // does not find a stale "stop window" or "close page".
                try
                {
                    Assert.Single(id);
                    DB_Handle.Update("UPDATE mydb.app_description SET descr_name = 'close page' WHERE descr_id = " + id[0] + ";", con);
                    Assert.Equal(new[] { "close page" }, DB_Handle.SelectStrCmd(
                        "SELECT descr_name FROM mydb.app_description WHERE descr_id = " + id[0] + ";", con));
                }
                finally
                {
                    DB_Handle.Delete("DELETE FROM mydb.app_description WHERE descr_id = " + id[0] + ";", con);
                }
                // After the delete, the select succeeds and matches nothing, so it returns an
                // empty list and not null.
                Assert.Empty(DB_Handle.SelectIntCmd("SELECT descr_id FROM mydb.app_description WHERE descr_id = " + id[0] + ";", con));
            }
        }
    }
}
