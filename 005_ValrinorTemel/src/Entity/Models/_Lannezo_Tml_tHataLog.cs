/*
 * Entity model for one error record: its HataLogTuru kind, the owning KullaniciId, the method name
 * and detail text, and navigation to that user.
 */
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Temel.Entity.Models
{
    public class _Lannezo_Tml_tHataLog : TemelModel
    {
        public HataLogTuru HataLogTuru { get; set; }
        public int KullaniciId { get; set; }
        public string HataninOlustuguMetod { get; set; }
        public string HataDetayi { get; set; }

        public virtual _Lannezo_Tml_tKullanici _Lannezo_Tml_tKullanici { get; set; }
    }
}
