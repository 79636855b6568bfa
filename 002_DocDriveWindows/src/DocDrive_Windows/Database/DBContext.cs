/*
 * Builds an Entity Framework context from the configured "DBEntities" connection string, with its
 * data directory token rewritten to a folder under the user's roaming application data. DBHelper
 * holds one lazily created instance, so every caller of GetCurrentContext shares one context and
 * its tracked changes.
 */
using DocDrive_Windows.DocConfig;
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace DocDrive_Windows.Database
{
    /// <summary>
    /// データベース取得
    /// </summary>
    public class DBEntities : DbContext
    {
        public DBEntities()
            : base(GetConnectionString())
        {

        }
        public static string GetConnectionString()
        {
            bool IsReleaseEnv = true;
            // Throws NullReferenceException when no connection string named "DBEntities" is
            // configured, because the indexer returns null.
            var conn = System.Configuration.ConfigurationManager.ConnectionStrings["DBEntities"].ConnectionString;
            // Replaces the "|DataDirectory|Database" token with the ApplicationData folder plus
            // "\torsaro"; a string without the token comes back unchanged.
            string result = conn.Replace("|DataDirectory|Database", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro");
            // IsReleaseEnv is a local constant true, so the rewritten string is what gets
            // returned.
            return IsReleaseEnv ? result : conn;
        }
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
        public virtual DbSet<DbAllMarker> DbAllMarkers { get; set; }
        public virtual DbSet<DbDoc> DbDocs { get; set; }
        public virtual DbSet<DbDocShelf> DbDocShelves { get; set; }
        public virtual DbSet<DBSession> DBSessions { get; set; }
        public virtual DbSet<DbShelf> DbShelves { get; set; }
        public virtual DbSet<DbSyncAt> DbSyncAts { get; set; }
        public virtual DbSet<DBExpireDoc> DBExpireDocs { get; set; }
        public virtual DbSet<DBOfflineSendByte> DBOfflineSendBytes { get; set; }
        public virtual DbSet<DbCacheOffline> DbCacheOfflines { get; set; }

    }
    /// <summary>
    /// Database取得class
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// DBTables object
        /// </summary>
        public static DBEntities DBTables;

        /// <summary>
        /// Database取得
        /// </summary>
        /// <returns></returns>
        public static DBEntities GetCurrentContext()
        {
            // The first call creates the context and each later call returns that same object
            // until DBTables is reassigned.
            if (DBTables == null)
            {
                return DBTables = new DBEntities();
            }
            return DBTables;
        }
    }
}
