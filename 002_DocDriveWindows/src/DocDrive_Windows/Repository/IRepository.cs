/*
 * Generic data-access contract for class entities, with sync and task-based Save and disposal
 * through IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DocDrive_Windows.Repository
{
    public interface IRepository<T> : IDisposable where T : class
    {

        IEnumerable<T> Get();
        T GetByID(int id);
        void Insert(T entitiy);
        void Delete(T entity);
        void DeleteAll();
        void InsertRange(IEnumerable<T> entities);
        void Update(T entity);
        void Save();
        /// <summary>
        /// Takes a Func, not an Expression, and returns a List.
        /// </summary>
        List<T> Find(Func<T,bool> predicate);

        Task SaveAsync();

    }
}
