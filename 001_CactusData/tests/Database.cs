/*
 * Gives each test its own in-memory SQLite database with the schema created, plus a session
 * holding an open transaction on it. Nothing here commits that transaction, so disposing the
 * session and connection discards the data.
 */
using System;
using System.Data.SQLite;
using Cactus.Data.Mappings;
using Cactus.Data.Model;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;

namespace Cactus.Data.Tests
{
    /// <summary>
    /// A fresh in-memory SQLite database with the library's mapping, and one open session and
    /// transaction on it, as a caller of the repositories would hand them in.
    /// </summary>
    public sealed class Database : IDisposable
    {
        /// <summary>
        /// One configuration and one session factory are shared by all tests; only the connection
        /// is per instance.
        /// </summary>
        private static readonly Configuration Configuration = new Configuration()
            .DataBaseIntegration(db =>
            {
                db.Driver<SQLite20Driver>();
                db.Dialect<SQLiteDialect>();
                db.ConnectionString = "Data Source=:memory:";
            })
            .AddCactusMapping();

        private static readonly ISessionFactory Factory = Configuration.BuildSessionFactory();

        /// <summary>
        /// An in-memory SQLite database lives only as long as its connection. The fixture therefore
        /// opens its own and hands that one connection to both the schema export and the session; a
        /// connection opened elsewhere would see a separate, empty database.
        /// </summary>
        private readonly SQLiteConnection _connection = new SQLiteConnection("Data Source=:memory:");

        public ISession Session { get; }

        public Database()
        {
            _connection.Open();
            // Creates the tables on this connection without printing the script.
            new SchemaExport(Configuration).Execute(false, true, false, _connection, null);
            Session = Factory.WithOptions().Connection(_connection).OpenSession();
            Session.BeginTransaction();
        }

        public User NewUser(string userName)
        {
            var user = new User { Id = Guid.NewGuid(), UserName = userName };
            Session.Save(user);
            return user;
        }

        /// <summary>
        /// Produces the Base64 form the string overloads take, the inverse of Base64.Base64ToGuid.
        /// </summary>
        public static string Base64Id(Guid id)
        {
            return Convert.ToBase64String(id.ToByteArray());
        }

        public void Dispose()
        {
            // The session goes first because it uses the connection disposed after it.
            Session.Dispose();
            _connection.Dispose();
        }
    }
}
