using System;
using System.Data.Common;

namespace CeaseFireLibrary
{
    public enum CounterName
    {
        NumberForConveyance,
        EMS_TransportModeMaster,
        DisbursementNumber,
        TRAVELLINGVOUCHERNO
    }

    public static class UniqueCounter
    {
        /// <summary>
        /// Steps the named counter inside the transaction and returns its new value as four-digit text; empty when
        /// the counter does not exist.
        /// </summary>
        public static string GetUniqeCounter(CounterName counterName, DbTransaction transaction)
        {
            object value = Db.Scalar(transaction, "update Counter set LastValue = LastValue + 1 where CounterName = @p0 returning LastValue", counterName.ToString());
            return value == null ? string.Empty : Convert.ToInt32(value).ToString("D4");
        }
    }
}
