using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

// The site's database. A SQLite file stands in for the Access database: Jet's "select top n ..." runs as "select ... limit n".
// Values of new SQL are passed in order for its "?" marks.
public class access
{
    private static SqliteCommand Command(string sql, object[] values)
    {
        Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (top.Success)
        {
            sql = "select " + top.Groups[2].Value + " limit " + top.Groups[1].Value;
        }
        SqliteCommand cmd = new SqliteCommand(sql, new SqliteConnection(ConfigurationManager.ConnectionStrings["site"].ConnectionString));
        foreach (object value in values)
        {
            cmd.Parameters.Add(new SqliteParameter { Value = value });
        }
        cmd.Connection.Open();
        return cmd;
    }

    public static DataSet GreatDs(string sql, params object[] values)
    {
        DataSet ds = new DataSet();
        using (SqliteCommand cmd = Command(sql, values))
        using (cmd.Connection)
        {
            new SqliteDataAdapter(cmd).Fill(ds);
        }
        return ds;
    }

    public static void DoSql(string sql, params object[] values)
    {
        using (SqliteCommand cmd = Command(sql, values))
        using (cmd.Connection)
        {
            cmd.ExecuteNonQuery();
        }
    }
}
