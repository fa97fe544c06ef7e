namespace ASP
{
    /// <summary>
    /// The application class that the pages' ApplicationInstance properties name (there is no Global.asax).
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
