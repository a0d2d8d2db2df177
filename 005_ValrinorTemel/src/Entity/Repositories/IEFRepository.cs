/*
 * Repository contract for one entity class: IQueryable queries for all rows, by expression or by
 * string predicate, single lookups by id or expression, add, update, and two delete pairs taking
 * an entity or an int id.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Valrinor.Temel.Entity.Repositories
{
    public interface IEFRepository<T> where T : class
    {
        IQueryable<T> GetAll();
        IQueryable<T> GetAll(Expression<Func<T, bool>> predicate);
        IQueryable<T> GetAll(string predicate, params object[] values);

        T GetById(int id);
        T Get(Expression<Func<T, bool>> predicate);

        void Ekle(T entity);
        void Guncelle(T entity);
        void Sil(T entity);
        void Sil(int id);

        void SilKalici(T entity);
        void SilKalici(int id);
    }
}
