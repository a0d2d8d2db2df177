/*
 * Unit of work over one EFContext. GetRepository hands out repositories that share this context,
 * so all their changes commit together. DegisiklikleriKaydet commits those changes and then adds
 * one audit row for each changed entity. Dispose disposes the context, so repositories obtained
 * here are unusable afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Temel.Entity.UnitOfWork
{
    public class EFUnitOfWork : IEFUnitOfWork
    {
        #region Fields

        private readonly EFContext _dbContext;

        #endregion

        #region Constructors

        public EFUnitOfWork(EFContext dbContext)
        {
            if (dbContext == null) throw new ArgumentNullException("dbContext boş olamaz.");
            _dbContext = dbContext;
        }

        #endregion

        #region Repository Methods

        public IEFRepository<T> GetRepository<T>() where T : TemelModel
        {
            // A new repository on each call, but every one uses the same context and change
            // tracker.
            return new EFRepository<T>(_dbContext);
        }

        /// <summary>
        /// Değişiklikleri kaydeder, eklenen, güncellenen ve silinen her kayıt için işlemi yapan kullanıcıyla bir log satırı yazar.
        /// </summary>
        public int DegisiklikleriKaydet(int kullaniciId)
        {
            // Reads every property value as a string, in the same PropertyNames order used for the
            // column list.
            List<string> Degerleri(DbPropertyValues degerler) => degerler.PropertyNames.Select(p => Convert.ToString(degerler[p])).ToList();

            // The snapshot must be taken before SaveChanges, because afterwards added and modified
            // entries become Unchanged and deleted ones are detached. Log entities are excluded so
            // that logging never logs itself. A modified entity with Silindi set is logged as
            // Silindi, matching the soft delete in EFRepository.Sil; deleted entities log their
            // original values.
            var degisenler = _dbContext.ChangeTracker.Entries<TemelModel>()
                .Where(e => !(e.Entity is _Lannezo_Tml_tLog) && (e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted))
                .Select(e => new
                {
                    Giris = e,
                    Kayit = e.Entity,
                    LogTuru = e.State == EntityState.Added ? LogTuru.Eklendi
                        : e.State == EntityState.Deleted || e.Entity.Silindi ? LogTuru.Silindi : LogTuru.Guncellendi,
                    Degerler = e.State == EntityState.Deleted ? e.OriginalValues : e.CurrentValues
                })
                .Select(d => new
                {
                    d.Giris,
                    d.Kayit,
                    d.LogTuru,
                    Kolonlar = d.Degerler.PropertyNames.ToList(),
                    // eklenen kaydın değerleri, veritabanının verdiği Id ile, kaydedildikten sonra okunur
                    Degerler = d.LogTuru == LogTuru.Eklendi ? null : Degerleri(d.Degerler)
                })
                .ToList();

            // The returned count comes from this first save only; the log rows saved afterwards
            // are not counted.
            int kayitSayisi = _dbContext.SaveChanges();

            foreach (var degisen in degisenler)
            {
                // For added entities the values are read now from CurrentValues, and KaynakId
                // reads Kayit.Id after the save, so both include the database-generated Id.
                // TabloAdi uses GetObjectType so that a proxy type resolves to its entity class
                // name.
                _dbContext.tLog.Add(new _Lannezo_Tml_tLog
                {
                    KaynakId = degisen.Kayit.Id,
                    KullaniciId = kullaniciId,
                    LogTuru = degisen.LogTuru,
                    TabloAdi = ObjectContext.GetObjectType(degisen.Kayit.GetType()).Name,
                    Kolonlar = string.Join(",", degisen.Kolonlar),
                    Degerler = string.Join(",", degisen.Degerler ?? Degerleri(degisen.Giris.CurrentValues)),
                    Tarih = DateTime.Now
                });
            }
            // Log rows commit in a separate SaveChanges after the data has already been saved; the
            // call is skipped when nothing changed.
            if (degisenler.Count > 0)
                _dbContext.SaveChanges();

            return kayitSayisi;
        }

        /// <summary>
        /// Ham SQL'i bağlamın kendi bağlantısında çalıştırır.
        /// </summary>
        public DataTable ExecuteSql(string sql, params System.Data.Common.DbParameter[] parametreler)
        {
            return _dbContext.ExecuteSql(sql, parametreler);
        }

        #endregion

        #region Disposer

        public void Dispose()
        {
            _dbContext.Dispose();
        }

        #endregion
    }
}
