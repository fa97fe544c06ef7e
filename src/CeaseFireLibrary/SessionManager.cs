/*
 * Exposes the signed-in employee's details as typed static properties over the ASP.NET session.
 * Each getter falls back to an empty value when its key is unset or no session exists, while
 * setters need a live session.
 */
using System;
using System.Web;

namespace CeaseFireLibrary
{
    /// <summary>
    /// The signed-in employee's details, kept in the ASP.NET session. Only the sign-in page sets them.
    /// </summary>
    public static class SessionManager
    {
        private static object Get(string key)
        {
            // Outside a request, or before the session is available, this returns null instead of
            // throwing, so the getters give their defaults.
            return HttpContext.Current != null && HttpContext.Current.Session != null ? HttpContext.Current.Session[key] : null;
        }

        private static void Set(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
        }

        public static string CompanyName { get { return (string)Get("CompanyName") ?? string.Empty; } set { Set("CompanyName", value); } }
        /// <summary>
        /// A missing key reads as Guid.Empty, so Guid.Empty means no employee ID was stored in this
        /// session.
        /// </summary>
        public static Guid EmployeeID { get { return (Guid?)Get("EmployeeID") ?? Guid.Empty; } set { Set("EmployeeID", value); } }
        public static string EmployeeCodeName { get { return (string)Get("EmployeeCodeName") ?? string.Empty; } set { Set("EmployeeCodeName", value); } }
        public static Guid OfficeID { get { return (Guid?)Get("OfficeID") ?? Guid.Empty; } set { Set("OfficeID", value); } }
        public static string OfficeCode { get { return (string)Get("OfficeCode") ?? string.Empty; } set { Set("OfficeCode", value); } }
        public static bool IsHeadOffice { get { return (bool?)Get("IsHeadOffice") ?? false; } set { Set("IsHeadOffice", value); } }
        public static Guid ReportingEmployeeID { get { return (Guid?)Get("ReportingEmployeeID") ?? Guid.Empty; } set { Set("ReportingEmployeeID", value); } }
    }
}
