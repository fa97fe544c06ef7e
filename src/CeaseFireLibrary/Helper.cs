using System;
using System.Data;
using System.IO;
using System.Linq;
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

        /// <summary>The text as a literal for a DataTable like pattern: quotes doubled, wildcards and brackets bracketed.</summary>
        public static string EscapeLikeValue(string value)
        {
            return string.Concat(value.Select(ch => ch == '\'' ? "''" : "[]*%".IndexOf(ch) >= 0 ? "[" + ch + "]" : ch.ToString()));
        }

        /// <summary>
        /// Keeps the rows of the set's first table where one of the columns starts with the search text (all rows
        /// when the text is empty), so that paging the set pages the search result.
        /// </summary>
        public static DataSet Search(DataSet dataSet, string search, params string[] columns)
        {
            if (string.IsNullOrEmpty(search) || dataSet == null || dataSet.Tables.Count == 0)
            {
                return dataSet;
            }
            string filter = string.Join(" or ", columns.Select(column => "[" + column + "] like '" + EscapeLikeValue(search) + "%'"));
            foreach (DataRow row in dataSet.Tables[0].Select("not (" + filter + ")"))
            {
                row.Delete();
            }
            dataSet.AcceptChanges();
            return dataSet;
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
