using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using DocDrive_Windows.Database;

namespace DocDrive_Windows.Repository
{
    /// <summary>
    /// IRepository over one entity set of a DBEntities context.
    /// </summary>
    public class BaseRepository<T> : IRepository<T> where T : class, BaseEntity
    {
        protected readonly DBEntities _context;
        protected readonly DbSet<T> _set;

        public BaseRepository(DBEntities context)
        {
            _context = context;
            _set = context.Set<T>();
        }

        public IEnumerable<T> Get()
        {
            return _set.ToList();
        }

        public T GetByID(int id)
        {
            return _set.FirstOrDefault(e => e.ID == id);
        }

        public void Insert(T entitiy)
        {
            _set.Add(entitiy);
        }

        public void Delete(T entity)
        {
            _set.Remove(entity);
        }

        public void DeleteAll()
        {
            _set.RemoveRange(_set.ToList());
        }

        public void InsertRange(IEnumerable<T> entities)
        {
            _set.AddRange(entities);
        }

        public void Update(T entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
        }

        public void Save()
        {
            _context.SaveChanges();
        }

        public List<T> Find(Func<T, bool> predicate)
        {
            return _set.Where(predicate).ToList();
        }

        public Task SaveAsync()
        {
            return _context.SaveChangesAsync();
        }

        public void Dispose()
        {
            _context.Dispose();
        }
    }
}
