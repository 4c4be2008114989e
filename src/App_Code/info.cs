// The site's settings.
public class info
{
    // The id of the language the admin works in. This part of the site works in Chinese (lan=cn) alone.
    public static string languages(string lan)
    {
        return "1";
    }
}
