/*
 * Exercises the Mongo repository and unit of work against a live database: insert, update, hard
 * and soft delete, predicate queries, bulk insert, the stock balance helpers, the log writer and
 * collection naming. Each test tags its documents with a fresh GUID name and filters by it, so
 * tests that share collections do not see each other's documents. Every Depo call builds a new
 * context and unit of work, so each read goes back to the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using Valrinor.Temel.Mongo.Context;
using Valrinor.Temel.Mongo.Models;
using Valrinor.Temel.Mongo.Repository;
using Valrinor.Temel.Mongo.UnitOfWork;
using Xunit;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Tests.Mongo
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, never in parallel with each other.
    /// </summary>
    [Collection("Mongo")]
    public class MnRepositoryTests
    {
        /// <summary>
        /// A new MnContext on every call; callers keep the repository in a local when they need
        /// several calls on it.
        /// </summary>
        private static IMnRepository<T> Depo<T>() where T : MnBase => new MnUnitOfWork(new MnContext()).GetRepository<T>();

        /// <summary>
        /// 32 hex digits with no dashes, unique to one test.
        /// </summary>
        private static string Ad() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Inserts one Departman per id, all sharing one fresh name, so a test can pick out exactly
        /// this group by DepartmanAdi; Ekli(1, 2, 3) gives three documents with DepartmanId 1, 2
        /// and 3.
        /// </summary>
        private static List<Departman> Ekli(params int[] idler)
        {
            var adi = Ad();
            var liste = idler.Select(i => new Departman { DepartmanId = i, DepartmanAdi = adi }).ToList();
            // The returned objects are used for their Id afterwards, so the insert must have
            // filled it in on each object.
            liste.ForEach(d => Depo<Departman>().Insert(d, true));
            return liste;
        }

        [Fact]
        public void Insert_IkiOverload_GetByIdVeGetOneBulur()
        {
            var depo = Depo<Departman>();
            var a = new Departman { DepartmanAdi = Ad() };
            var b = new Departman { DepartmanAdi = Ad() };
            depo.Insert(a);
            depo.Insert(b, true);

            Assert.Equal(a.DepartmanAdi, depo.GetById(a.Id).DepartmanAdi);
            // The record inserted through the two-argument overload reads back with Active status.
            Assert.Equal(RecordStatus.Active, depo.GetById(b.Id).KayitDurumu);
            Assert.Equal(b.Id, depo.GetOne(d => d.DepartmanAdi == b.DepartmanAdi).Id);
        }

        [Fact]
        public void Update_IkiOverload_BelgeyiDegistirir()
        {
            var depo = Depo<Departman>();
            var d = Ekli(1)[0];
            d.DepartmanId = 2;
            depo.Update(d);
            Assert.Equal(2, depo.GetById(d.Id).DepartmanId);

            d.DepartmanId = 3;
            // The overload with true returns a result whose DocumentsAffected is 1 for the one
            // matched document.
            Assert.Equal(1, depo.Update(d, true).DocumentsAffected);
            Assert.Equal(3, depo.GetById(d.Id).DepartmanId);
            Assert.NotNull(depo.GetById(d.Id).GuncellemeTarihi);
        }

        [Fact]
        public void Delete_UcOverload_BelgeyiSiler()
        {
            var depo = Depo<Departman>();
            var d = Ekli(1, 2, 3);
            depo.Delete(d[0]);
            Assert.Equal(1, depo.Delete(d[1], true).DocumentsAffected);
            Assert.True(depo.Delete(d[2].Id));

            // All three Delete overloads remove the document outright, so GetById finds none of
            // them.
            Assert.All(d, x => Assert.Null(depo.GetById(x.Id)));
        }

        [Fact]
        public void DeletePassive_GetAllYalnizAktifleriGetsHepsiniVerir()
        {
            var depo = Depo<Departman>();
            var d = Ekli(1, 2, 3);
            depo.DeletePassive(d[1]);
            Assert.True(depo.BoolDeletePassive(d[2]));

            var adi = d[0].DepartmanAdi;
            // GetAll leaves out passive-deleted documents: of ids 1 to 3 with 2 and 3
            // soft-deleted, only 1 remains.
            Assert.Equal(new[] { 1 }, depo.GetAll().ToList().Where(x => x.DepartmanAdi == adi).Select(x => x.DepartmanId));
            // Gets returns documents whatever their status; sorted by DepartmanId this gives
            // Active for 1 and Deleted for 2 and 3.
            Assert.Equal(new[] { (int)RecordStatus.Active, (int)RecordStatus.Deleted, (int)RecordStatus.Deleted },
                depo.Gets().ToList().Where(x => x.DepartmanAdi == adi).OrderBy(x => x.DepartmanId).Select(x => (int)x.KayitDurumu));
        }

        [Fact]
        public void HataDonFalse_IslemYineYapilir()
        {
            var depo = Depo<Departman>();
            var d = new Departman { DepartmanAdi = Ad(), DepartmanId = 1 };
            // With false as the second argument, insert, update and soft delete still take effect;
            // each is checked by reading back.
            depo.Insert(d, false);
            Assert.Equal(1, depo.GetById(d.Id).DepartmanId);

            d.DepartmanId = 2;
            depo.Update(d, false);
            Assert.Equal(2, depo.GetById(d.Id).DepartmanId);

            depo.DeletePassive(d, false);
            Assert.Equal(RecordStatus.Deleted, depo.GetById(d.Id).KayitDurumu);
        }

        [Fact]
        public void Sorgular_KosulaUyanlariVerir()
        {
            var depo = Depo<Departman>();
            var adi = Ekli(1, 2, 3, 4, 5)[0].DepartmanAdi;
            // Feeds the $in test below: $ne drops 4, 5 passes through > 4, and 2 through < 3 and
            // <= 2, which leaves 2 and 5.
            var idler = new List<int> { 2, 4, 5 };

            // Ids 4 and 5 meet DepartmanId >= 4.
            Assert.Equal(2, depo.Get(x => x.DepartmanAdi == adi && x.DepartmanId >= 4).Count());
            Assert.Equal(5, depo.GetList(x => x.DepartmanAdi == adi).Count);
            Assert.Equal(3, depo.GetFirstOrDefault(x => x.DepartmanAdi == adi && x.DepartmanId == 3).DepartmanId);
            Assert.Equal(5, depo.GetAllCol().Count(x => x.DepartmanAdi == adi));
            // $and, $or, $ne, $gt/$lt/$lte and $in, as the driver builds them from the predicate
            Assert.Equal(new[] { 2, 5 }, depo.GetAllCol(x => x.DepartmanAdi == adi && x.DepartmanId != 4
                && (x.DepartmanId > 4 || x.DepartmanId < 3 && x.DepartmanId <= 2) && idler.Contains(x.DepartmanId)).Select(x => x.DepartmanId).OrderBy(i => i));
        }

        [Fact]
        public void InsertOneVeInsertMany_HepsiOkunur()
        {
            // Built straight from a context, without the unit of work, to reach InsertOne and
            // InsertMany.
            var depo = new MnRepository<Departman>(new MnContext());
            var adi = Ad();
            var tek = new Departman { DepartmanAdi = adi, DepartmanId = -1 };
            depo.InsertOne(tek);
            // 150 documents with ids 0 to 149, plus the single one, make 151.
            depo.InsertMany(Enumerable.Range(0, 150).Select(i => new Departman { DepartmanAdi = adi, DepartmanId = i }).ToList());

            Assert.Equal(RecordStatus.Active, depo.GetById(tek.Id).KayitDurumu);
            // more than one batch: the rest comes through getMore
            Assert.Equal(151, depo.GetAllCol(x => x.DepartmanAdi == adi).Count());
        }

        [Fact]
        public void StokPhArtirVeAzalt_BakiyeStokPhKoleksiyonundaDegisir()
        {
            // The stock helpers are called on a Departman repository but write to the StokPh
            // collection, which is read back separately.
            var depo = Depo<Departman>();
            var barkod = Ad();
            var miad = new DateTime(2030, 1, 31);
            Assert.True(depo.StokPhArtir(barkod, miad, 5));
            Assert.True(depo.StokPhArtir(barkod, miad, 3));
            // Increases of 5 and 3, then a decrease of 2, leave a balance of 6 on one record for
            // the barcode.
            depo.StokPhAzalt(barkod, miad, 2);

            var stok = Depo<StokPh>().GetAllCol(s => s.Barkod == barkod).Single();
            Assert.Equal(6, stok.StokBakiye);
            // The date comes back as UTC, so it is converted to local time before the comparison.
            Assert.Equal(miad, stok.Miad.ToLocalTime());
        }

        [Fact]
        public void StokPhArtirVeAzalt_IkiMiadliBarkodda_HerKaydinBakiyesiAyriDegisir()
        {
            var depo = Depo<Departman>();
            var barkod = Ad();
            DateTime miad1 = new DateTime(2030, 1, 31), miad2 = new DateTime(2031, 6, 30);
            Assert.True(depo.StokPhArtir(barkod, miad1, 5));
            Assert.True(depo.StokPhArtir(barkod, miad2, 7));
            Assert.True(depo.StokPhArtir(barkod, miad2, 3));
            // Balances are kept per barcode and expiry date: the first date stays at 5, and the
            // second goes 7 + 3 - 4 = 6.
            depo.StokPhAzalt(barkod, miad2, 4);

            var stoklar = Depo<StokPh>().GetAllCol(s => s.Barkod == barkod).ToList();
            Assert.Equal(5, stoklar.Single(s => s.Miad.ToLocalTime() == miad1).StokBakiye);
            Assert.Equal(6, stoklar.Single(s => s.Miad.ToLocalTime() == miad2).StokBakiye);
        }

        [Fact]
        public void InsertLog_LogsBelgesiYazar()
        {
            var kullanici = Ad();
            var d = new Departman { DepartmanAdi = "Muhasebe" };
            // InsertLog writes a Logs document that holds the user id, the log type and the entity
            // as JSON in DetayliAciklama.
            new MnUnitOfWork(new MnContext()).InsertLog(d, kullanici, LogTuru.Eklendi);

            var log = Depo<Logs>().GetOne(l => l.KullaniciId == kullanici);
            Assert.Equal(LogTuru.Eklendi, log.LogTuru);
            Assert.Contains("\"DepartmanAdi\":\"Muhasebe\"", log.DetayliAciklama);
        }

        [Fact]
        public void GetCollection_OnekliAdlaAyriKoleksiyon()
        {
            var uow = new MnUnitOfWork(new MnContext());
            var tarih = new DateTime(2024, 3, 5);
            // Collection names are the type name alone, a prefix before it, an enum value after an
            // underscore, or a date's short string after an underscore.
            Assert.Equal("Departman", uow.GetCollection<Departman>().CollectionNamespace.CollectionName);
            Assert.Equal("Arsiv_Departman", uow.GetCollection<Departman>("Arsiv_").CollectionNamespace.CollectionName);
            Assert.Equal("Departman_Satildi", uow.GetCollection<Departman>(StokhareketTipi.Satildi).CollectionNamespace.CollectionName);
            // ToShortDateString follows the current culture, so the expected name is built the
            // same way.
            Assert.Equal("Departman_" + tarih.ToShortDateString(), uow.GetCollection<Departman>(tarih).CollectionNamespace.CollectionName);

            var adi = Ad();
            uow.GetCollection<Departman>("Arsiv_").InsertOne(new Departman { DepartmanAdi = adi });
            // A document written to the prefixed collection is found there and not in the plain
            // one.
            Assert.Single(uow.GetCollection<Departman>("Arsiv_").Find(x => x.DepartmanAdi == adi).ToList());
            Assert.Empty(uow.GetCollection<Departman>().Find(x => x.DepartmanAdi == adi).ToList());
        }
    }
}
