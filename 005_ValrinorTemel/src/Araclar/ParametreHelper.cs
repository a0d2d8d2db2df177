/*
 * Queries parameter rows from the database by ParametreTuru, SinifAdi and NesneAdi in several
 * combinations. Each method opens its own unit of work and context and disposes them before
 * returning, so calls share no state. The list overloads return every matching row. The others
 * return the row the repository's Get finds, and DegerGetir returns only its NesneDegeri.
 */
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using System.Collections.Generic;
using System.Linq;

namespace Valrinor.Temel.Araclar
{
    public static class ParametreHelper
    {
        public static List<_Lannezo_Tml_tParametre> Getir(Enums.ParametreTuru tur)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tParametre> parametreRepository = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>();
                // ToList runs the query while the context is still open; returning the IQueryable
                // instead would leave it to run after the using block had disposed the context.
                return parametreRepository.GetAll(x => x.ParametreTuru == tur).ToList();
            }
        }

        public static List<_Lannezo_Tml_tParametre> Getir(string sinifAdi)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tParametre> parametreRepository = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>();
                return parametreRepository.GetAll(x => x.SinifAdi == sinifAdi).ToList();
            }
        }
        public static _Lannezo_Tml_tParametre Getir(string sinifAdi, string nesneAdi)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tParametre> parametreRepository = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>();
                // Matches on both names with any ParametreTuru; the overload below also requires
                // the type.
                return parametreRepository.Get(x => x.SinifAdi == sinifAdi && x.NesneAdi == nesneAdi);
            }
        }
        public static _Lannezo_Tml_tParametre Getir(Enums.ParametreTuru tur, string sinifAdi, string nesneAdi)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tParametre> parametreRepository = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>();
                return parametreRepository.Get(x => x.ParametreTuru == tur && x.SinifAdi == sinifAdi && x.NesneAdi == nesneAdi);
            }
        }

        /// <summary>
        /// Same filter as the three-argument Getir; only NesneDegeri of the match is returned, or
        /// null when nothing matches.
        /// </summary>
        public static string DegerGetir(Enums.ParametreTuru tur, string sinifAdi, string nesneAdi)
        {
            using (var unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tParametre> parametreRepository = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>();
                return parametreRepository.Get(x => x.ParametreTuru == tur && x.SinifAdi == sinifAdi && x.NesneAdi == nesneAdi)?.NesneDegeri;
            }
        }
    }
}
