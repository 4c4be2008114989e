using System.Data;

// Text and class helpers for the pages' SQL.
public class re
{
    // Typed text made safe inside a quoted SQL string.
    public static string replace(string text)
    {
        return text == null ? "" : text.Replace("'", "''");
    }

    // ids, then "," and the class id, then the same for every class below it, at any depth, in that language.
    public static string returnnewstype(string ids, string classid, string languages)
    {
        ids = ids + "," + classid;
        foreach (DataRow dr in access.GreatDs("select classid from DB_Newsclass where parentid=? and languages=?", classid, languages).Tables[0].Rows)
        {
            ids = returnnewstype(ids, dr["classid"].ToString(), languages);
        }
        return ids;
    }
}
