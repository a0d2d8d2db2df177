/*
 * A MongoDB unit of work that hands out MnRepository instances and raw collections sharing one
 * MnContext, and writes audit entries to the Logs collection. Nothing is buffered, because
 * repositories write at once, so SaveChanges and Dispose have no work to do. The GetCollection
 * overloads differ only in how they build the collection name from the type name and a prefix or
 * suffix.
 */
using System;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Mongo.Context;
using Valrinor.Temel.Mongo.Models;
using Valrinor.Temel.Mongo.Repository;
using MongoDB.Driver;
using Newtonsoft.Json;

namespace Valrinor.Temel.Mongo.UnitOfWork
{
    public class MnUnitOfWork:IMnUnitOfWork, IDisposable
    {
        #region Fields

        private readonly MnContext _dbContext;

        #endregion
        #region  Constructors

        public MnUnitOfWork(MnContext dbContext)
        {
            if (dbContext == null) throw new ArgumentNullException("dbContext boş olamaz.");
            _dbContext = dbContext;
        }
        #endregion

        #region Disposer
        public void Dispose()
        {
        }
        #endregion

        #region Repository Methods
        /// <summary>
        /// Depo işlemleri yazmayı anında yapar; bekleyen değişiklik kalmaz.
        /// </summary>
        public int SaveChanges()
        {
            // This always returns 0, since there are no pending changes to count.
            return 0;
        }

        public IMnRepository<T> GetRepository<T>() where T : MnBase
        {
            // Each call builds a new repository bound to the shared context, and a repository
            // holds no state beyond its collection handles.
            return new MnRepository<T>(_dbContext);
        }

        public IMongoCollection<T> GetCollection<T>() where T : MnBase
        {
            return _dbContext.idatabase.GetCollection<T>(typeof(T).Name);
        }
        public IMongoCollection<T> GetCollection<T>(DateTime collectionPrefix) where T : MnBase
        {
            // ToShortDateString follows the current culture, so the resulting name, Logs_ followed
            // by the date, changes with the machine's date format.
            var prefix = collectionPrefix.ToShortDateString();
            return _dbContext.idatabase.GetCollection<T>(typeof(T).Name + "_"+prefix);
        }
        public IMongoCollection<T> GetCollection<T>(string collectionPrefix) where T : MnBase
        {
            // The prefix is joined without a separator, so arsiv and Logs give arsivLogs.
            return _dbContext.idatabase.GetCollection<T>(collectionPrefix + typeof(T).Name);
        }
        public IMongoCollection<T> GetCollection<T>(StokhareketTipi collectionPrefix) where T : MnBase
        {
            // The enum member's name is appended after an underscore, so a member named X gives
            // Logs_X.
            return _dbContext.idatabase.GetCollection<T>(typeof(T).Name + "_" + collectionPrefix.ToString());
        }

        public void InsertLog<T>(T entity, string kullaniciId, LogTuru logTuru) where T : MnBase
        {
            var repository = GetRepository<Logs>();
            // Only the user, the entity JSON and LogTuru are filled in; IslemTuru and IslemId keep
            // their defaults, and Tanimi is always the literal entity.
            repository.Insert(new Logs
            {
                KullaniciId = kullaniciId,
                Tanimi = "entity",
                Aciklama = string.Empty,
                DetayliAciklama = JsonConvert.SerializeObject(entity),
                LogTuru = logTuru,
                KayitTarihi = DateTime.Now
            });
        }
        #endregion
    }
}
