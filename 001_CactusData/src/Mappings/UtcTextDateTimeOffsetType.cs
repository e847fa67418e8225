using System;
using System.Data.Common;
using System.Globalization;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.Type;

namespace Cactus.Data.Mappings
{
    /// <summary>
    /// Stores a DateTimeOffset as fixed-width UTC ISO-8601 text (format "O"), so that databases
    /// without a DateTimeOffset column type still compare and order the values by time.
    /// </summary>
    public class UtcTextDateTimeOffsetType : DateTimeOffsetType
    {
        public override SqlType SqlType
        {
            get { return SqlTypeFactory.GetString(33); }
        }

        public override object Get(DbDataReader rs, int index, ISessionImplementor session)
        {
            return DateTimeOffset.Parse(Convert.ToString(rs[index], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public override void Set(DbCommand st, object value, int index, ISessionImplementor session)
        {
            st.Parameters[index].Value = ((DateTimeOffset)value).ToUniversalTime().ToString("O", CultureInfo.InvariantCulture);
        }
    }
}
