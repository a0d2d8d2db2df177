/*
 * Mongo document for one service notification: its id and text, a ServisMesajTipi kind and that
 * kind's description.
 */
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Temel.Mongo.Models
{
   public class ServisHataMesajlari : MnBase
    {
        public string NotificationId { get; set; }
        public string NotificationAciklama { get; set; }
        public ServisMesajTipi MesajTipi { get; set; }
        public string MesajTipiAciklama { get; set; }
    }
}
