/*
 * Entity model for a user account. It holds login name and password text, contact details and
 * default settings, and a group reference. It also carries collections of related error logs, logs
 * and announcements.
 */
using static Valrinor.Temel.Araclar.Enums;
using System;
using System.Collections.Generic;

namespace Valrinor.Temel.Entity.Models
{
    public class _Lannezo_Tml_tKullanici : TemelModel
    {
        public KullaniciTuru KullaniciTuru { get; set; }
        public string KullaniciAdi { get; set; }
        public string KullaniciSifresi { get; set; }
        public string TamAdi { get; set; }
        public string MailAdresi { get; set; }
        public int KullaniciGrupId { get; set; }
        public string CariKod { get; set; }
        public string VarsayilanSirketi { get; set; }
        public string VarsayilanSayfasi { get; set; }
        public string MailKontrolKodu { get; set; }
        /// <summary>
        /// Nullable, so an account may have no expiry date recorded.
        /// </summary>
        public DateTime? MailKontrolGecerlilikTarihi { get; set; }

        /// <summary>
        /// Unlike the other related types here, the group type comes from the Service.Entity.Models
        /// namespace.
        /// </summary>
        public Service.Entity.Models._Lannezo_Tml_tKullaniciGrup tKullaniciGrup { get; set; }

        /// <summary>
        /// All three collections start as empty lists, so a newly built user can be enumerated or
        /// added to without a null check.
        /// </summary>
        public ICollection<_Lannezo_Tml_tHataLog> tHataLoglar { get; set; } = new List<_Lannezo_Tml_tHataLog>();
        public ICollection<_Lannezo_Tml_tLog> tLoglar { get; set; } = new List<_Lannezo_Tml_tLog>();
        public ICollection<Service.Entity.Models._Lannezo_Valrinor_tDuyuru> tDuyurular { get; set; } = new List<Service.Entity.Models._Lannezo_Valrinor_tDuyuru>();
    }
}
