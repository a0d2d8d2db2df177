/*
 * Serializable data contract that carries one announcement's id, title, summary, body and
 * home-page flag; ValrinorClientService.DuyurulariGetir fills a list of these from announcement
 * rows.
 */
using System.Runtime.Serialization;

namespace Valrinor.Temel
{
    [DataContract]
    public class DuyuruOzetLeri
    {
        [DataMember]
        public int DuyuruId { get; set; }

        [DataMember]
        public string DuyuruBasligi { get; set; }

        [DataMember]
        public string DuyuruOzeti { get; set; }

        [DataMember]
        public string DuyuruIcerigi { get; set; }

        [DataMember]
        public bool AnaSayfadaYayinlansinMi { get; set; }
    }
}
