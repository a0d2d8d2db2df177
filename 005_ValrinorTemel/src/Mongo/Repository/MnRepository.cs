/*
 * A generic MongoDB repository over the collection named after the entity type, with stock balance
 * helpers for StokPh. It keeps two handles per collection: the legacy MongoCollection API serves
 * Insert, Update, Delete and the LINQ getters, and IMongoCollection serves Find, InsertOne and
 * InsertMany. Write methods stamp KayitTarihi or GuncellemeTarihi and set KayitDurumu, so a soft
 * delete is just an Update with status Deleted. Nearly every method catches its own exceptions,
 * logs the message through Log.Instance and returns null, false or an empty WriteConcernResult;
 * only GetOne and GetList let failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Valrinor.Temel.Araclar;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Mongo.Context;
using Valrinor.Temel.Mongo.Models;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using MongoDB.Driver.Linq;

namespace Valrinor.Temel.Mongo.Repository
{
    public class MnRepository<T>:IMnRepository<T> where T:MnBase
    {
        /// <summary>
        /// This legacy-driver handle serves Insert, Update, Delete and the AsQueryable getters; it
        /// and _icollection point to the same collection name.
        /// </summary>
        private readonly MongoCollection<T> _collection;

        private readonly IMongoCollection<T> _icollection;
        /// <summary>
        /// The StokPh handles are opened whatever T is, so every repository instance can adjust
        /// stock balances.
        /// </summary>
        private readonly IMongoCollection<StokPh> _icollectionStokPh;
        private readonly MongoCollection<StokPh> _collectionStokPh;

        public MnRepository(MnContext dbContext)
        {
            // typeof(T).Name gives the collection name, so documents of type Logs live in a
            // collection called Logs.
            _collection = dbContext.database.GetCollection<T>(typeof(T).Name);
            _icollection = dbContext.idatabase.GetCollection<T>(typeof(T).Name);
            _icollectionStokPh = dbContext.idatabase.GetCollection<StokPh>(typeof(StokPh).Name);
            _collectionStokPh = dbContext.database.GetCollection<StokPh>(typeof(StokPh).Name);

        }
        public void Insert(T entity)
        {
            try
            {
                // KayitTarihi is set to local time plus three hours, and the Update and stock
                // methods apply the same shift to GuncellemeTarihi.
                entity.KayitTarihi = DateTime.Now.AddHours(3);
                entity.KayitDurumu = RecordStatus.Active;
                // Exceptions are logged and not rethrown, so a caller of this void method cannot
                // tell a failed insert from a successful one.
                _collection.Insert(entity);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }

        }

        public T GetOne(Expression<Func<T, bool>> predicate)
        {
            try
            {
                // Find sends the expression as a server-side filter, and FirstOrDefault yields
                // null when nothing matches.
                return _icollection.Find(predicate).FirstOrDefault();
            }
            catch (Exception e)
            {
                Log.Instance.Yaz(e.Message);
                // Unlike the other readers, this one logs the error and then rethrows it as a new
                // Exception whose message starts with Database>Find Error:.
                throw new Exception("Database>Find Error:" + e.Message);
            }
        }

        public IEnumerable<T> GetAllCol(Expression<Func<T,bool>> predicate)
        {
            try
            {               
                // ToEnumerable is deferred, so the query runs when the caller enumerates, and
                // errors at that point arise outside this try block.
                return _icollection.Find(predicate).ToEnumerable();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }
        }

        public IEnumerable<T> GetAllCol()
        {
            try
            {
                // The always-true filter returns every document, including those marked Deleted,
                // unlike GetAll.
                return _icollection.Find(k=>true).ToEnumerable();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }
        }

        public void InsertOne(T entity)
        {
            try
            {
                entity.KayitTarihi = DateTime.Now.AddHours(3);
                entity.KayitDurumu = RecordStatus.Active;
                _icollection.InsertOne(entity);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }

        }

        public void InsertMany(List<T> entity)
        {
            try
            {
                // Unlike InsertOne, no dates or status are stamped here, so each entity is stored
                // with whatever KayitTarihi and KayitDurumu it already holds.
                _icollection.InsertMany(entity);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }

        }
        public void Update(T entity)
        {
            try
            {
                entity.GuncellemeTarihi = DateTime.Now.AddHours(3);
                // The document with the same Id is replaced as a whole by entity, so any field
                // left unset on entity is overwritten as well.
                var query = Query<T>.EQ(o => o.Id, entity.Id);
                var update = Update<T>.Replace(entity);

                _collection.Update(query, update);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }

        }

        public void Delete(T entity)
        {
            try
            {
                // ObjectId.Parse throws when Id is not a valid ObjectId string; that error is
                // logged and nothing is removed.
                _collection.Remove(Query.EQ("_id", ObjectId.Parse(entity.Id)));
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }

        }
         

        public void DeletePassive(T entity)
        {
            try
            {
                entity.KayitDurumu = RecordStatus.Deleted;
                // Update(entity) binds to the void overload, which stamps GuncellemeTarihi and
                // replaces the document, so the record stays in the collection with status
                // Deleted.
                Update(entity);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
            }
        }

        public WriteConcernResult Insert(T entity, bool hataDon = true)
        {
            try
            {
               
                // Unlike Insert(T), this overload gives entity a fresh ObjectId string before
                // writing, so any Id passed in is discarded.
                entity.Id = MongoDB.Bson.ObjectId.GenerateNewId().ToString();
                entity.KayitTarihi = DateTime.Now.AddHours(3);
                entity.KayitDurumu = RecordStatus.Active;

                var ekle = _collection.Insert(entity);
                // With hataDon true the driver's result is returned. With hataDon false, or after
                // an exception, the caller gets a WriteConcernResult built from an empty
                // BsonDocument, so those two cases look alike.
                if (hataDon)
                    return ekle;

                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
               
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }

        }

        public WriteConcernResult Update(T entity, bool hataDon = true)
        {
            try
            {
                entity.GuncellemeTarihi = DateTime.Now.AddHours(3);
                var query = Query<T>.EQ(o => o.Id, entity.Id);
                var update = Update<T>.Replace(entity);

                var guncelle = _collection.Update(query, update);
                if (hataDon)
                    return guncelle;

                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }
        }

        public WriteConcernResult Delete(T entity, bool hataDon = true)
        {
            try
            {
                var sil=_collection.Remove(Query.EQ("_id", ObjectId.Parse(entity.Id)));
                if (hataDon)
                    return sil;

                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }
        }
        public WriteConcernResult DeletePassive(T entity, bool hataDon = true)
        {
            try
            {
                entity.KayitDurumu = RecordStatus.Deleted;

                // Passing hataDon true lets the driver's result reach this method. That Update
                // catches and logs its own errors and returns an empty result instead of throwing.
                var guncelle = Update(entity, true);
                if (hataDon)
                    return guncelle;

                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return new WriteConcernResult(new MongoDB.Bson.BsonDocument());
            }

        }

        public bool Delete(string id)
        {
            try
            {
                // Returns true once Remove completes, whether or not a document with that id
                // existed; it returns false only when parsing or removal throws.
                _collection.Remove(Query.EQ("_id", ObjectId.Parse(id)));
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return false;
            }

        }

        public bool BoolDeletePassive(T entity)
        {
            try
            {
                entity.KayitDurumu = RecordStatus.Deleted;
                Update(entity);
                return true;
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return false;
            }

        }

        public IQueryable<T> Get(Expression<Func<T, bool>> predicate)
        {
            try
            {
                // predicate.Compile() turns the expression into a delegate, so Where binds to
                // Enumerable.Where. Every document is read from the collection and filtered in
                // memory, and the trailing AsQueryable only wraps that in-memory sequence.
                return _collection.AsQueryable().Where(predicate.Compile()).AsQueryable();

            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }

        }

        public IList<T> GetList(Expression<Func<T, bool>> predicate)
        {
            // This uses the same in-memory filtering as Get, but ToList reads the collection at
            // once, and with no try block any driver error reaches the caller.
            return _collection.AsQueryable().Where(predicate.Compile()).ToList();
        }

        public T GetFirstOrDefault(Expression<Func<T, bool>> predicate)
        {
            try
            {
                // FirstOrDefault stops the in-memory scan at the first match, or returns null when
                // there is none.
                return _collection.AsQueryable().Where(predicate.Compile()).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }
        }

        public IQueryable<T> GetAll()
        {

            try
            {
                // This lambda stays an expression, so the KayitDurumu filter goes into the server
                // query; only Active records come back and soft-deleted ones are left out.
                return _collection.AsQueryable().Where(k => k.KayitDurumu == RecordStatus.Active);

            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }

        }

        public IQueryable<T> Gets()
        {

            try
            {
                // This is an unfiltered query over every document, whatever its KayitDurumu.
                return _collection.AsQueryable();
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }
        }

        public T GetById(string id)
        {
            try
            {
                return _collection.FindOneByIdAs<T>(id);
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return null;
            }
        }

        // Stok hareketlerini anlık olarak takip edebilmek için oluşturuldu.
        public bool StokPhArtir(string StokBarkod, DateTime StokMiad, int ArtirilacakMiktar)
        {
            try
            {
              // A stock line is keyed by the pair Barkod and Miad, so the same barcode with two
              // expiry dates keeps two separate balances.
              StokPh KayitliStokPhDetay = _icollectionStokPh.Find(c => c.Barkod == StokBarkod && c.Miad==StokMiad).FirstOrDefault();
                if(KayitliStokPhDetay != null)
                    {
                        KayitliStokPhDetay.GuncellemeTarihi = DateTime.Now.AddHours(3);

                        // For an existing record the balance grows by the amount, e.g. 10 with
                        // ArtirilacakMiktar 5 becomes 15, and then the whole document is replaced
                        // through the legacy handle.
                        KayitliStokPhDetay.StokBakiye = KayitliStokPhDetay.StokBakiye + ArtirilacakMiktar;
                    
                        var query = Query<StokPh>.EQ(o => o.Id, KayitliStokPhDetay.Id);
                        var update = Update<StokPh>.Replace(KayitliStokPhDetay);

                        _collectionStokPh.Update(query, update);

                    }
                else
                    {

                      // When no record exists for this barcode and expiry, a new one is created
                      // with the added amount as its opening balance, e.g. 5.
                      StokPh StokPhDetay=  new StokPh
                        {
                            Barkod = StokBarkod,                            
                            KayitTarihi = DateTime.Now.AddHours(3),
                            KayitDurumu = RecordStatus.Active,
                            Id = MongoDB.Bson.ObjectId.GenerateNewId().ToString(),
                            Miad=StokMiad,
                            StokBakiye= ArtirilacakMiktar
                        };
                      
                        _icollectionStokPh.InsertOne(StokPhDetay);
                    }

                    // Both branches return true; false comes back only when the lookup or a write
                    // throws.
                    return true;
              
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);
                return false;
            }

        }


        public void StokPhAzalt(string StokBarkod, DateTime StokMiad, int AzaltilacakMiktar)
        {
            try
            {
                // This is the same Barkod and Miad lookup as StokPhArtir; when no record exists,
                // nothing is written and nothing is reported.
                StokPh KayitliStokPhDetay = _icollectionStokPh.Find(c => c.Barkod == StokBarkod && c.Miad == StokMiad).FirstOrDefault();
                if (KayitliStokPhDetay != null)
                {
                    KayitliStokPhDetay.GuncellemeTarihi = DateTime.Now.AddHours(3);

                    // For example, a balance of 10 with AzaltilacakMiktar 4 is stored as 6.
                    KayitliStokPhDetay.StokBakiye = KayitliStokPhDetay.StokBakiye - AzaltilacakMiktar;

                    var query = Query<StokPh>.EQ(o => o.Id, KayitliStokPhDetay.Id);
                    var update = Update<StokPh>.Replace(KayitliStokPhDetay);
                    _collectionStokPh.Update(query, update);
                }
               
            }
            catch (Exception ex)
            {
                Log.Instance.Yaz(ex.Message);               
            }

        }

    }
}
