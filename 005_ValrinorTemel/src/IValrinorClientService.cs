/*
 * WCF service contract with three operations: a login check, a user id lookup by name and
 * password, and a DuyuruOzetLeri list for a user id.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Valrinor.Temel.Entity.Models;

namespace Valrinor.Temel
{
    [ServiceContract]
    public interface IValrinorClientService
    {
        [OperationContract]
        bool Login(string userName, string password);

        [OperationContract]
        int GetKullaniciId(string kullaniciAdi, string sifre);

        [OperationContract]
        List<DuyuruOzetLeri> DuyurulariGetir(int kullaniciId);
    }
}
