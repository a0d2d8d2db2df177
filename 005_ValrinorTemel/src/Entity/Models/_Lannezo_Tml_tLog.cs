/*
 * Entity model for one log entry: the source record id, the user, a LogTuru kind, the table name,
 * column and value text, and a required timestamp, with navigation to the user.
 */
using static Valrinor.Temel.Araclar.Enums;
using System;

namespace Valrinor.Temel.Entity.Models
{
    public class _Lannezo_Tml_tLog : TemelModel
    {
        public int KaynakId { get; set; }
        public int KullaniciId { get; set; }
        public LogTuru LogTuru { get; set; }
        public string TabloAdi { get; set; }
        public string Kolonlar { get; set; }
        public string Degerler { get; set; }
        public DateTime Tarih { get; set; }

        public virtual _Lannezo_Tml_tKullanici tKullanici { get; set; }
    }

}
