/*
 * Mongo document for one product unit. It holds identity codes, quantity, shipment document data
 * and warehouse placement. It also holds status history, product and stock typing, process ids and
 * carrier labels. Several enum fields sit next to a matching text field, and nothing in the class
 * keeps each pair consistent.
 */
using System;
using System.Collections.Generic;

namespace Valrinor.Temel.Mongo.Models
{
    using static Valrinor.Temel.Araclar.Enums;
    public class alsatdyssatilanurunler : MnBase
    {
        public string Barkod { get; set; }
        public string SeriNo { get; set; }
        public string QrKod { get; set; }
        public string GTIN { get; set; }

        public int Adet { get; set; }

        public string SourceGLN { get; set; }
        public string DestinationGLN { get; set; }
        public string ActionType { get; set; }
        public string ShipTo { get; set; }
        public string DocumentNumber { get; set; }

        /// <summary>
        /// DocumentDate is a DateTime, but ExpirationDate above is a plain string, so no date
        /// parsing or checking happens for the expiry value.
        /// </summary>
        public DateTime DocumentDate { get; set; }

        public string Note { get; set; }
        public string LotNumber { get; set; }
        public string ExpirationDate { get; set; }

        public DateTime GirisTarihi { get; set; }

        public string DepoKodu { get; set; }
        public string HucreKodu { get; set; }

        public string snkDepoId { get; set; }

        public string snkHucreId { get; set; }
        public string snkReyonId { get; set; }
        public DateTime HareketTarihi { get; set; }

        public string ODepoKodu { get; set; }
        public string OHucreKodu { get; set; }

        public DurumTuru SonDurumTuru { get; set; }
        public string SonDurum { get; set; }
        /// <summary>
        /// Durum is left uninitialized, so it is null on a new instance, unlike CarrierLabels,
        /// which starts as an empty list.
        /// </summary>
        public List<Durum> Durum { get; set; }
        public bool BizdeMi { get; set; }
        public bool allCarrierCancel { get; set; }
        public string lblCarrier { get; set; }

        public UrunTipi UrunTip { get; set; }

        public StokTip StokTip { get; set; }

        public string UrunTipE { get; set; }

        public string StokTipText { get; set; }

        public string MalAlimSurecId { get; set; }

        public string IadeAlimSurecId { get; set; }

        public string StokAdi { get; set; }

        public string StokId { get; set; }

        public string ReyonKod { get; set; }

        public string SiparisId { get; set; }

        public string MusteriGLN { get; set; }

        /// <summary>
        /// ItsResponseText is stored separately, and setting ItsResponse does not update it.
        /// </summary>
        public ITSMesajKodlari ItsResponse { get; set; }

        public string ItsResponseText { get; set; }

        public List<Carriers> CarrierLabels { get; set; } = new List<Carriers>();
    }
}
