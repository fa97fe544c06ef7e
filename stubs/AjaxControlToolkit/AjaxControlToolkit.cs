// Compile-only stand-in for AjaxControlToolkit: no package registry here serves the toolkit.
// It declares the extender types that designer fields name; markup does not use the extenders.
namespace AjaxControlToolkit
{
    public class ValidatorCalloutExtender : System.Web.UI.Control { }
    public class AutoCompleteExtender : System.Web.UI.Control { }
    public class FilteredTextBoxExtender : System.Web.UI.Control { }
    public class CalendarExtender : System.Web.UI.Control { }
    public class MaskedEditExtender : System.Web.UI.Control { }
    public class TextBoxWatermarkExtender : System.Web.UI.Control { }
}
