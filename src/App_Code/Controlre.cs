// The user control type the news and news class pages declare.
public class Controlre : System.Web.UI.UserControl
{
}
