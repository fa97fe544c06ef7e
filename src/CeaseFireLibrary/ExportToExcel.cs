using System.Data;
using System.Text;
using System.Web;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Sends a table to the browser as an Excel download (an HTML table with an Excel content type).
    /// </summary>
    public static class ExportToExcel
    {
        public static void ConvertDtToExcel(DataTable table, string fileName, string title)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body>");
            if (!string.IsNullOrEmpty(title))
            {
                html.Append("<h3>").Append(HttpUtility.HtmlEncode(title)).Append("</h3>");
            }
            html.Append("<table border=\"1\"><tr>");
            foreach (DataColumn column in table.Columns)
            {
                html.Append("<th>").Append(HttpUtility.HtmlEncode(column.ColumnName)).Append("</th>");
            }
            html.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                html.Append("<tr>");
                foreach (DataColumn column in table.Columns)
                {
                    html.Append("<td>").Append(HttpUtility.HtmlEncode(row[column].ToString())).Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table></body></html>");

            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/vnd.ms-excel";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
            response.Write(html.ToString());
            // Under Mono End() does not always stop the page, so the sheet is sent first and the rest suppressed.
            response.Flush();
            response.SuppressContent = true;
            response.End();
        }
    }
}
