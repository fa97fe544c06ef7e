using System;
using System.Data;
using System.IO;
using System.Web;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Text helpers for "CODE - NAME" values, dates typed as dd/MM/yyyy and the menu of the requested page.
    /// </summary>
    public static class Helper
    {
        private const string kSeparator = " - ";

        public static string GetCode(string text)
        {
            text = text ?? string.Empty;
            int index = text.IndexOf(kSeparator, StringComparison.Ordinal);
            return (index < 0 ? text : text.Substring(0, index)).Trim();
        }

        public static string GetName(string text)
        {
            text = text ?? string.Empty;
            int index = text.IndexOf(kSeparator, StringComparison.Ordinal);
            return (index < 0 ? text : text.Substring(index + kSeparator.Length)).Trim();
        }

        private static DataRow GetMenu(string parentMenuName)
        {
            string page = Path.GetFileName(HttpContext.Current.Request.Path);
            DataTable table = Db.Query("select MenuName, ParentMenuName from Menu where lower(PageName) = lower(@p0) and ParentMenuName = @p1", page, parentMenuName).Tables[0];
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public static string GetMenuName(string parentMenuName)
        {
            DataRow menu = GetMenu(parentMenuName);
            return menu == null ? string.Empty : menu["MenuName"].ToString();
        }

        public static string GetMenuNameWithParentMenuName(string parentMenuName)
        {
            DataRow menu = GetMenu(parentMenuName);
            return menu == null ? string.Empty : menu["ParentMenuName"] + " / " + menu["MenuName"];
        }

        /// <summary>True when the text is a date that is not after today.</summary>
        public static bool ValidateDateByCurrentDate(string date)
        {
            DateTime value = GenericConversion.ConvertToDateTime(date);
            return value != DateTime.MinValue && value.Date <= DateTime.Today;
        }

        /// <summary>True when both texts are dates and the second is not before the first.</summary>
        public static bool ValidateFromDateAndTodate(string fromDate, string toDate)
        {
            DateTime from = GenericConversion.ConvertToDateTime(fromDate), to = GenericConversion.ConvertToDateTime(toDate);
            return from != DateTime.MinValue && to != DateTime.MinValue && to.Date >= from.Date;
        }
    }
}
