/*
 * A typed repository for DbAllMarker rows. It passes the DBEntities context it works on through to
 * the base constructor.
 */
using DocDrive_Windows.Database;
using DocDrive_Windows.Model.Constant;
using System.Data.Entity;

namespace DocDrive_Windows.Repository {
    public class MakerRepository : BaseRepository<DbAllMarker> {
        public MakerRepository(DBEntities context) : base(context) { }
    }
}
