using System.Web;

// Links to the public site.
public class fun
{
    // The URL of the public site's root.
    public static string geturl1(string s)
    {
        return VirtualPathUtility.ToAbsolute("~/");
    }
}
