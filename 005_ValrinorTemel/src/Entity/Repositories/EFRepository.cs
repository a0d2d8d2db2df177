/*
 * Generic repository over the DbSet of one TemelModel type. Queries return deferred IQueryable
 * results. Write methods only change the context's tracked state, so nothing reaches the database
 * until SaveChanges runs on the shared context. Sil is a soft delete that sets Silindi and marks
 * the entity modified; SilKalici removes the row.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using Valrinor.Temel.Entity.Models;

namespace Valrinor.Temel.Entity.Repositories
{
    public class EFRepository<T> : IEFRepository<T> where T : TemelModel
    {
        #region Fields

        private readonly DbContext _dbContext;
        private readonly DbSet<T> _dbSet;

        #endregion

        #region Constructors

        public EFRepository(DbContext dbContext)
        {
            if (dbContext == null) throw new ArgumentNullException("dbContext boş olamaz.");
            _dbContext = dbContext;
            _dbSet = dbContext.Set<T>();
        }

        #endregion

        #region Methods

        public IQueryable<T> GetAll()
        {
            // Returns the whole set, including rows flagged Silindi, so callers filter those out
            // themselves.
            return _dbSet;
        }

        public IQueryable<T> GetAll(Expression<Func<T, bool>> predicate)
        {
            return _dbSet.Where(predicate);
        }

        public IQueryable<T> GetAll(string predicate, params object[] values)
        {
            // The string predicate is parsed by System.Linq.Dynamic.Core, with @0, @1 and so on
            // bound to values in order.
            return _dbSet.Where(predicate, values);
        }

        public T GetById(int id)
        {
            // Find checks tracked entities before querying and returns null when no row has this
            // key.
            return _dbSet.Find(id);
        }

        public T Get(Expression<Func<T, bool>> predicate)
        {
            return _dbSet.FirstOrDefault(predicate);
        }

        public void Ekle(T entity)
        {
            _dbSet.Add(entity);
        }

        public void Guncelle(T entity)
        {
            // Attach throws if another instance with the same key is already tracked; the Modified
            // state makes SaveChanges update every column.
            _dbSet.Attach(entity);
            _dbContext.Entry(entity).State = EntityState.Modified;
        }

        public void Sil(T entity)
        {
            entity.Silindi = true;
            Guncelle(entity);
        }

        public void Sil(int id)
        {
            // An unknown id makes GetById return null, and Sil then throws when it sets Silindi.
            Sil(GetById(id));
        }

        public void SilKalici(T entity)
        {
            // Remove accepts only tracked entities, so a detached one is attached first.
            if (_dbContext.Entry(entity).State == EntityState.Detached)
                _dbSet.Attach(entity);
            _dbSet.Remove(entity);
        }

        public void SilKalici(int id)
        {
            SilKalici(GetById(id));
        }

        #endregion
    }
}
