/*
 * Disposable unit of work that hands out repositories for TemelModel types and saves changes under
 * a user id.
 */
using System;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;

namespace Valrinor.Temel.Entity.UnitOfWork
{
    public interface IEFUnitOfWork : IDisposable
    {
        IEFRepository<T> GetRepository<T>() where T : TemelModel;

        int DegisiklikleriKaydet(int kullaniciId);
    }
}
