/*
 * Turns DataRow contents and table metadata into parameterised PostgreSQL statements and passes
 * them, with an optional transaction, to Db. A caller gets an empty row shaped like the table from
 * CreateDataRow, fills it, and hands it to Save, Update or Delete. Update and Delete first read
 * the table's primary key from the catalog. The other methods run fixed statements for voucher
 * numbers, designation transport modes and reimbursement claims.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Writes rows shaped like their tables, by each table's primary key, alone or inside a transaction.
    /// </summary>
    public static class TransactionManager
    {
        public static DbTransaction CreateTransaction()
        {
            // Each call opens a new connection through Db.Open. The result is what the overloads
            // below take as their DbTransaction.
            return new OwnedTransaction(Db.Open());
        }

        public static DataTable CreateDataTable(string tableName)
        {
            // The where false predicate matches no rows, so the result holds only the table's
            // columns and types, ready for NewRow.
            DataTable table = Db.Query("select * from " + tableName + " where false").Tables[0];
            table.TableName = tableName;
            return table;
        }

        public static DataRow CreateDataRow(string tableName)
        {
            return CreateDataTable(tableName).NewRow();
        }

        private static string PrimaryKey(string tableName)
        {
            // Finds the key column through pg_index entries marked indisprimary, joined to the
            // attributes whose numbers appear in the index key. The ::regclass cast resolves the
            // table name passed as @p0.
            return (string)Db.Scalar(null, "select a.attname::text from pg_index i join pg_attribute a on a.attrelid = i.indrelid and a.attnum = any(i.indkey) "
                + "where i.indrelid = @p0::regclass and i.indisprimary", tableName);
        }

        public static bool Save(DataRow row, string tableName)
        {
            return Save(row, tableName, null);
        }

        /// <summary>Inserts the row's set columns; unset ones take the table's defaults.</summary>
        public static bool Save(DataRow row, string tableName, DbTransaction transaction)
        {
            // Columns holding DBNull are left out of the statement, so the database fills them
            // with their defaults. For ID null, Name 'Car' and Rate 5, the statement becomes
            // insert into t (Name, Rate) values (@p0, @p1).
            List<DataColumn> columns = row.Table.Columns.Cast<DataColumn>().Where(c => !row.IsNull(c)).ToList();
            string sql = "insert into " + tableName + " (" + string.Join(", ", columns.Select(c => c.ColumnName)) + ") values ("
                + string.Join(", ", columns.Select((c, i) => "@p" + i)) + ")";
            return Db.Execute(transaction, sql, columns.Select(c => row[c]).ToArray()) > 0;
        }

        public static bool Update(DataRow row, string tableName)
        {
            return Update(row, tableName, null);
        }

        /// <summary>Writes every column of the row to the stored row with the same key.</summary>
        public static bool Update(DataRow row, string tableName, DbTransaction transaction)
        {
            string key = PrimaryKey(tableName);
            // Every column except the key is written, null ones included. The case-insensitive
            // match lets the catalog's key name find the DataTable column.
            List<DataColumn> columns = row.Table.Columns.Cast<DataColumn>().Where(c => !string.Equals(c.ColumnName, key, StringComparison.OrdinalIgnoreCase)).ToList();
            // The key takes @p0 and the other columns take @p1 onward. For columns ID, Name and
            // Rate with key id, this gives update t set Name = @p1, Rate = @p2 where id = @p0.
            string sql = "update " + tableName + " set " + string.Join(", ", columns.Select((c, i) => c.ColumnName + " = @p" + (i + 1))) + " where " + key + " = @p0";
            // The key value goes first, then the other values in column order, matching those
            // placeholders. row[key] finds the column even when its case differs, because
            // DataColumnCollection lookup falls back to a case-insensitive match.
            return Db.Execute(transaction, sql, new[] { row[key] }.Concat(columns.Select(c => row[c])).ToArray()) > 0;
        }

        public static bool Delete(DataRow row, string tableName)
        {
            return Delete(row, tableName, null);
        }

        public static bool Delete(DataRow row, string tableName, DbTransaction transaction)
        {
            string key = PrimaryKey(tableName);
            return Db.Execute(transaction, "delete from " + tableName + " where " + key + " = @p0", row[key]) > 0;
        }

        public static bool SaveThroughSQLBulkCopy(DataTable dataTable, string tableName, DbTransaction transaction)
        {
            // Inserts one row at a time through Save in the given transaction. The result is true
            // once the loop ends, whatever each Save returned, and an exception from any insert
            // propagates.
            foreach (DataRow row in dataTable.Rows)
            {
                Save(row, tableName, transaction);
            }
            return true;
        }

        public static bool GenerateConveyanceVoucher(Guid summaryID, Guid employeeID, string number, DbTransaction transaction)
        {
            // The is null condition makes numbering one-time: once a summary has a number, a
            // repeat call matches no row and returns false. @p0 is the summary, @p1 the modifier
            // and @p2 the number.
            return Db.Execute(transaction, "update EMS_ConveyanceVoucherSummary set ConveyanceVoucherNo = @p2, ModifiedBy = @p1, ModifiedOn = now() "
                + "where ConveyanceVoucherSummaryID = @p0 and ConveyanceVoucherNo is null", summaryID, employeeID, number) > 0;
        }

        public static bool GenerateTravellingVoucher(Guid summaryID, Guid employeeID, string number, DbTransaction transaction)
        {
            // Same one-time rule, applied to the travelling voucher summary.
            return Db.Execute(transaction, "update EMS_TravellingVoucherSummary set TravellingVoucherNo = @p2, ModifiedBy = @p1, ModifiedOn = now() "
                + "where TravellingVoucherSummaryID = @p0 and TravellingVoucherNo is null", summaryID, employeeID, number) > 0;
        }

        public static bool GenerateTourPlan(Guid summaryID, Guid employeeID, string number, DbTransaction transaction)
        {
            // Same one-time rule, applied to the tour plan summary.
            return Db.Execute(transaction, "update EMS_TourPlanSummary set TourPlanNo = @p2, ModifiedBy = @p1, ModifiedOn = now() "
                + "where TourPlanSummaryID = @p0 and TourPlanNo is null", summaryID, employeeID, number) > 0;
        }

        public static bool SaveDesignationWiseTranspostMode(Guid designationID, Guid transportModeID, bool isActive, Guid employeeID)
        {
            // No column list is given, so values bind by the table's column order; @p4 and now()
            // each fill two positions.
            return Db.Execute(null, "insert into EMS_DesignationWiseTranspostModeMaster values (@p0, @p1, @p2, @p3, @p4, now(), @p4, now())",
                Guid.NewGuid(), designationID, transportModeID, isActive, employeeID) > 0;
        }

        /// <summary>Makes every assignment of the designation inactive.</summary>
        public static bool UpdateDesignationWiseTranspostMode(Guid designationID, Guid employeeID)
        {
            // Rows are kept and only flagged inactive. The result is true when the designation had
            // at least one row.
            return Db.Execute(null, "update EMS_DesignationWiseTranspostModeMaster set IsActive = false, ModifiedBy = @p1, ModifiedOn = now() where DesignationID = @p0",
                designationID, employeeID) > 0;
        }

        public static bool DeleteDesignationWiseTranspostMode(Guid designationID, DbTransaction transaction)
        {
            return Db.Execute(transaction, "delete from EMS_DesignationWiseTranspostModeMaster where DesignationID = @p0", designationID) > 0;
        }

        /// <summary>True when the designation has an active transport mode.</summary>
        public static bool ValidateDesignationWiseTranspostMode(Guid designationID)
        {
            return Db.Scalar(null, "select 1 from EMS_DesignationWiseTranspostModeMaster where DesignationID = @p0 and IsActive limit 1", designationID) != null;
        }

        public static bool SaveReimbursentClaim(Guid employeeID, int month, int year, Guid headID, double eligibleAmount, string billNo, DateTime billDate,
            double billAmount, double claimAmount, string remarks, string documentPath, Guid createdBy)
        {
            // Values bind by column position, from a fresh id to now(). The three amounts are
            // converted from double to decimal first.
            return Db.Execute(null, "insert into EMS_ReImbursementClaim values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, now())",
                Guid.NewGuid(), employeeID, month, year, headID, (decimal)eligibleAmount, billNo, billDate, (decimal)billAmount, (decimal)claimAmount,
                remarks, documentPath, createdBy) > 0;
        }
    }
}
