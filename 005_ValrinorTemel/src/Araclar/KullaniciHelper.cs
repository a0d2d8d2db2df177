/*
 * Looks up one user by exact KullaniciAdi with the repository's Get, in a unit of work opened and
 * disposed for that single call.
 */
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;

namespace Valrinor.Temel.Araclar
{
    public static class KullaniciHelper
    {
        public static _Lannezo_Tml_tKullanici Getir(string _kullaniciAdi)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tKullanici> kullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                return kullaniciRepository.Get(x => x.KullaniciAdi == _kullaniciAdi);
            }
        }
    }
}
