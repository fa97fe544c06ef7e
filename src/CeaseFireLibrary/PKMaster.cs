/*
 * Resolves database keys from codes or names typed on the pages. Each lookup matches
 * case-insensitively by applying upper to both sides, and gives Guid.Empty when no row matches or
 * the column is NULL.
 */
using System;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Looks up keys by code or name; Guid.Empty when nothing is found.
    /// </summary>
    public static class PKMaster
    {
        public static Guid GetEmployeeID(string employeeCode)
        {
            // If several rows match, the first one the database returns is used, since
            // ExecuteScalar reads only the first column of the first row.
            return Db.ScalarGuid("select EmployeeID from Employee where upper(EmployeeCode) = upper(@p0)", employeeCode);
        }

        public static Guid GetReportToEmployeeID(string employeeCode)
        {
            // Returns the employee's ReportingTo key, not the employee's own ID, so an employee
            // with no manager set gives Guid.Empty.
            return Db.ScalarGuid("select ReportingTo from Employee where upper(EmployeeCode) = upper(@p0)", employeeCode);
        }

        public static Guid GetCityID(string cityCode)
        {
            return Db.ScalarGuid("select CityID from City where upper(CityCode) = upper(@p0)", cityCode);
        }

        public static Guid GetDesignationID(string designationName)
        {
            return Db.ScalarGuid("select DesignationID from Designation where upper(DesignationName) = upper(@p0)", designationName);
        }

        public static Guid GetHeadID(string headCode)
        {
            return Db.ScalarGuid("select HeadID from EMS_ReImbursementMaster where upper(HeadCode) = upper(@p0)", headCode);
        }

        public static Guid GetTransportModeID(string transportModeCode)
        {
            return Db.ScalarGuid("select TransportModeID from EMS_TransportModeMaster where upper(TransportModeCode) = upper(@p0)", transportModeCode);
        }
    }
}
