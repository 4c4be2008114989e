namespace ASP
{
    // The site's application class, as the pages name it.
    public class global_asax : System.Web.HttpApplication
    {
    }
}
