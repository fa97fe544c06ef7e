/*
 * Attaches a client-side onkeydown script to an input so that pressing Enter moves focus to a
 * target control instead of submitting the form. Every public method forwards to the same private
 * routine. Their names only describe the pairing of controls at the call site.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Makes Enter in one control move the focus to the next one (and click it when it is a button) instead of
    /// submitting the form.
    /// </summary>
    public static class EnterKeyHelper
    {
        /// <summary>
        /// The source must implement IAttributeAccessor, as web and HTML controls do, or the cast
        /// throws. The target is found in the browser by its ClientID, so it has to be rendered on
        /// the same page.
        /// </summary>
        private static void AddEnterKey(Control from, Control to)
        {
            // A button target is also clicked, so Enter in the last field fires that button's
            // action; for a text box, check box or list, only the focus moves. The script returns
            // false, which cancels the key's default submit.
            bool isButton = to is System.Web.UI.WebControls.IButtonControl || to is HtmlInputButton || to is HtmlButton;
            ((IAttributeAccessor)from).SetAttribute("onkeydown", "if(event.keyCode==13){var t=document.getElementById('" + to.ClientID
                + "');if(t){t.focus();" + (isButton ? "t.click();" : "") + "}return false;}");
        }

        public static void AddAttributesTxtBoxToTxtBox(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesTxtBoxToButton(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesTxtBoxToHtmlBtn(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesTxtBoxToChkBox(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesTxtBoxToddlist(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesChkBoxToChkBox(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesChkBoxToHtmlButton(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesChkBoxToTxtBox(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesddlToddl(Control from, Control to) { AddEnterKey(from, to); }
        public static void AddAttributesddlistToTxtBox(Control from, Control to) { AddEnterKey(from, to); }
    }
}
