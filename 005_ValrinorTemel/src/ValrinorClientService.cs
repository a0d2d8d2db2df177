/*
 * A client-facing service that checks logins, looks up user ids and lists the announcements a user
 * may see, each call opening its own EF unit of work. Announcements are limited to active ones
 * whose date range covers today. Admins see all of them, other users see only those granted to
 * them, and the rows are projected into DuyuruOzetLeri.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;

namespace Valrinor.Temel
{
    public class ValrinorClientService : IValrinorClientService
    {
        public bool Login(string userName, string password)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                var kullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                var kullanici = kullaniciRepository.Get(m => m.KullaniciAdi == userName);

                // The lookup is by user name only, and the stored password is then compared by
                // exact string equality; an unknown name returns false.
                return kullanici != null && kullanici.KullaniciSifresi == password;
            }
        }

        public int GetKullaniciId (string kullaniciAdi, string sifre)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                var kullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                var kullanici = kullaniciRepository.Get(m => m.KullaniciAdi == kullaniciAdi && m.KullaniciSifresi == sifre);
                // A result of 0 means no user matched the name and password pair.
                return kullanici == null ? 0 : kullanici.Id;
            }
        }

        public List<DuyuruOzetLeri> DuyurulariGetir(int kullaniciId)
        {
            var duyurular = new List<DuyuruOzetLeri>();
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                var duyuruRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tDuyuru>();
                var kullanicilar = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                DateTime _simdikizaman = DateTime.Now.Date;
                // These are today's bounds, 00:00:00 to 23:59:59, so the filter below keeps
                // announcements whose range overlaps today.
                DateTime _simdikizamanson = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

                // The user must exist, because the GetById result is used directly.
                int kullaniciTuru = (int)kullanicilar.GetById(kullaniciId).KullaniciTuru; //gelen kullanıcı id bilgisi ile duyuru için gelen kullanıcı 
                var liste = duyuruRepository.GetAll(m => m.AktifMi == true
                    && _simdikizamanson >= m.DuyuruBaslangicTarihi && _simdikizaman <= m.DuyuruBitisTarihi
                  //Kullanıcı Türü ADMİN ise listeleme, DOKTOR ve TEKNİSYEN ise kullanıcı tipine gelen duyurular listelenecek
                  && (kullaniciTuru == (int)Araclar.Enums.KullaniciTuru.Admin ? true : m.tDuyuruYetkileri.Any(d => d.YetkisiVarMi == 1 && d.KullaniciId == kullaniciId))

                  );

                // ToList runs inside the using block, so the rows are read before the unit of work
                // is disposed.
                duyurular = liste.Select(m => new DuyuruOzetLeri
                {
                    DuyuruId = m.Id,
                    DuyuruBasligi = m.DuyuruBasligi,
                    DuyuruOzeti = m.DuyuruOzeti,
                    DuyuruIcerigi = m.DuyuruIcerigi,
                    AnaSayfadaYayinlansinMi = m.AnaSayfadaYayinlansinMi
                }).ToList();
            }

            return duyurular;
        }

    }
}
