using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace DocDrive_Windows.Database
{
    /// <summary>
    /// Runs DBEntities on SQLite (System.Data.SQLite with its EF6 provider): the entities map by
    /// convention, each connection gets the tables of DocDriveLocalDB.sql when it first opens, and
    /// the database is never created or checked by EF.
    /// </summary>
    public class SQLiteDbConfiguration : DbConfiguration
    {
        public SQLiteDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", new SQLiteServices());
            SetDefaultConnectionFactory(new SQLiteConnectionFactory());
            SetDatabaseInitializer<DBEntities>(null);
        }

        private class SQLiteConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                var connection = new SQLiteConnection(nameOrConnectionString);
                bool schemaDone = false;
                connection.StateChange += (s, e) =>
                {
                    if (e.CurrentState != ConnectionState.Open)
                    {
                        return;
                    }
                    // The EF6 provider checks each insert/update with last_rows_affected(), a function of
                    // the provider's own native library: here it is the connection's change count.
                    connection.BindFunction(new SQLiteFunctionAttribute("last_rows_affected", 0, FunctionType.Scalar), new LastRowsAffected(connection));
                    if (!schemaDone)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.CommandText = Schema();
                            command.ExecuteNonQuery();
                        }
                        schemaDone = true;
                    }
                };
                return connection;
            }

            private static string Schema()
            {
                using (var stream = typeof(SQLiteDbConfiguration).Assembly.GetManifestResourceStream("DocDriveLocalDB.sql"))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private class LastRowsAffected : SQLiteFunction
        {
            private readonly SQLiteConnection _connection;

            public LastRowsAffected(SQLiteConnection connection)
            {
                _connection = connection;
            }

            public override object Invoke(object[] args)
            {
                return _connection.Changes;
            }
        }

        /// <summary>
        /// The EF6 provider of System.Data.SQLite, with its provider manifest built here: the manifest's
        /// own constructor calls a System.Data.SQLite method that version 2 has under another signature.
        /// </summary>
        private class SQLiteServices : DbProviderServices
        {
            private static readonly DbProviderServices inner = (DbProviderServices)((IServiceProvider)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices));

            protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            {
                return inner.CreateCommandDefinition(providerManifest, commandTree);
            }

            protected override string GetDbProviderManifestToken(DbConnection connection)
            {
                return inner.GetProviderManifestToken(connection);
            }

            protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
                Type type = inner.GetType().Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
                object manifest = FormatterServices.GetUninitializedObject(type);
                var reader = (XmlReader)type.GetMethod("GetProviderManifest", flags).Invoke(null, null);
                typeof(DbXmlEnabledProviderManifest).GetConstructor(flags, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new object[] { reader });
                string token = (string)type.GetMethod("GetProviderManifestToken", flags).Invoke(null, new object[] { manifestToken });
                type.GetMethod("SetFromOptions", flags).Invoke(manifest, new object[] { SQLiteConnection.ParseConnectionString(null, token, false, false, true) });
                return (DbProviderManifest)manifest;
            }

            protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
            {
                inner.SetParameterValue(parameter, parameterType, value);
            }

            public override object GetService(Type type, object key)
            {
                return inner.GetService(type, key);
            }
        }
    }
}
