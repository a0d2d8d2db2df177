/*
 * MongoDB repository contract for MnBase documents, with reads by expression, by id or over all
 * documents. StokPhArtir and StokPhAzalt change a quantity for a StokBarkod and StokMiad pair.
 */
using Valrinor.Temel.Mongo.Models;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Valrinor.Temel.Mongo.Repository
{
    public interface IMnRepository<T> where T : MnBase
    {
        /// <summary>
        /// Insert, Update, Delete and DeletePassive each come in two overloads: one returns the
        /// driver's WriteConcernResult and takes hataDon, which defaults to true, and one returns
        /// nothing. A call with only the entity binds to the void overload, because C# prefers it
        /// over filling in the default.
        /// </summary>
        WriteConcernResult Insert(T entity, bool hataDon = true);
        void Insert(T entity);
        WriteConcernResult Update(T entity, bool hataDon = true);
        void Update(T entity);
        WriteConcernResult Delete(T entity, bool hataDon = true);
        void Delete(T entity);
        bool Delete(string id);
        WriteConcernResult DeletePassive(T entity, bool hataDon = true);
        void DeletePassive(T entity);
        bool BoolDeletePassive(T entity);
        IQueryable<T> Get(Expression<Func<T, bool>> predicate);
        IList<T> GetList(Expression<Func<T, bool>> predicate);
        T GetById(string id);
        T GetFirstOrDefault(Expression<Func<T, bool>> predicate);
        T GetOne(Expression<Func<T, bool>> predicate);
        IEnumerable<T> GetAllCol(Expression<Func<T, bool>> predicate);
        IEnumerable<T> GetAllCol();

        IQueryable<T> GetAll();
        IQueryable<T> Gets();

        bool StokPhArtir(string StokBarkod, DateTime StokMiad, int ArtirilacakMiktar);
        void StokPhAzalt(string StokBarkod, DateTime StokMiad, int AzaltilacakMiktar);
    }
}
