using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// The message box of every page: Show makes it visible with the text (HTML allowed), styled by its type.
/// </summary>
public partial class Message : UserControl
{
    public enum MessageType { Error, error, exclamation, Information, information, RedAltWarning, Success, success, GreenSuccess }

    protected HtmlGenericControl divMessage;
    protected Literal litMessage;

    public void Show(MessageType type, string text)
    {
        string kind = type.ToString().ToLower();
        divMessage.Attributes["class"] = "message " + (kind.Contains("success") ? "success" : kind.Contains("information") ? "information" : "error");
        litMessage.Text = text;
        Visible = true;
    }
}
