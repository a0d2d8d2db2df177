/*
 * Disposable unit of work for the MongoDB repositories, with SaveChanges returning an int and
 * InsertLog recording an entity with a string user id and LogTuru.
 */
using Valrinor.Temel.Mongo.Models;
using Valrinor.Temel.Mongo.Repository;
using System;
using Valrinor.Temel.Araclar;

namespace Valrinor.Temel.Mongo.UnitOfWork
{
    public interface IMnUnitOfWork : IDisposable
    {
        IMnRepository<T> GetRepository<T>() where T : MnBase;

        int SaveChanges();
        void InsertLog<T>(T entity, string kullaniciId, Enums.LogTuru logTuru) where T : MnBase;
    }
}
