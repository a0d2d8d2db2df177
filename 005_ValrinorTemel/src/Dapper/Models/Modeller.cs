/*
 * Row classes that Dapper fills from the queries in DpScripts, mostly one class per database
 * function or procedure, matching result columns to properties by name. A column with no matching
 * property is skipped, and a property with no column keeps its default, so these names and the
 * column aliases in the SQL must change together. The ledger and invoice models,
 * fCariHareketRaporu through fCariHareketRaporuDetayFatura, hold every value as string, amounts
 * and dates included. The report and service models use int, double, float, decimal and DateTime.
 */
using System;

namespace Valrinor.Temel.Dapper.Models
{
    public class Modeller
    {
        public Modeller()
        {

        }
    }

    /// <summary>
    /// Filled by TBL_Lannezo_Cyteria_fCariHareketRaporu, whose select list names exactly these
    /// seven columns. Tarih, Vade and the three amounts arrive as text, so sorting or summing them
    /// needs parsing first.
    /// </summary>
    public class _Lannezo_Cyteria_fCariHareketRaporu
    {
        public string FaturaNo { get; set; }
        public string Tarih { get; set; }

        public string Vade { get; set; }
        public string Aciklama { get; set; }
        public string Borc { get; set; }
        public string Alacak { get; set; }
        public string Bakiye { get; set; }
    }

    /// <summary>
    /// Shape shared with _Lannezo_Cyteria_pOdenecekFaturalarKK; both procedures must return these
    /// column names.
    /// </summary>
    public class _Lannezo_Cyteria_pKapatilmamisFaturalar
    {
        public string CARI_KOD { get; set; }
        public string CARI_ISIM { get; set; }
        public string BELGE_NO { get; set; }
        public string TARIH { get; set; }
        public string ACIKLAMA { get; set; }
        public string BORC { get; set; }
        public string KAPATILMIS_TUTAR { get; set; }
        public string KALAN { get; set; }
    }

    /// <summary>
    /// Filled by TBL_Lannezo_Cyteria_pOdenecekFaturalarKK. It is a separate type from
    /// pKapatilmamisFaturalar even though the properties are the same, so a list of one cannot be
    /// passed where the other is expected.
    /// </summary>
    public class _Lannezo_Cyteria_pOdenecekFaturalarKK
    {
        public string CARI_KOD { get; set; }
        public string CARI_ISIM { get; set; }
        public string BELGE_NO { get; set; }
        public string TARIH { get; set; }

        public string ACIKLAMA { get; set; }
        public string BORC { get; set; }
        public string KAPATILMIS_TUTAR { get; set; }
        public string KALAN { get; set; }
    }

    public class _Lannezo_Cyteria_pIadeFatura
    {
        public string FATURA_NO { get; set; }
        public string FATURA_TARIH { get; set; }

        public string GONDERENTCKNVERGINO { get; set; }
        public string CARI_KOD { get; set; }
        public string CARI_ISIM { get; set; }
        public string STOK_KODU { get; set; }
        public string STOK_ADI { get; set; }
        public string ADET { get; set; }
    }

    public class _Lannezo_Cyteria_fCariHareketRaporuDetayFatura
    {
        public string StokKodu { get; set; }
        public string StokAdi { get; set; }
        public string Miktar { get; set; }
        public string NetFiyat { get; set; }
        public string BurutSatis { get; set; }
        public string IskontoOrani { get; set; }
        public string KdvTutari { get; set; }
        public string Tutar { get; set; }
    }

    public class _Lannezo_Cyteria_fPlEczIlacRaporlama
    {
        public string IlacAdi { get; set; }
        public int Adet { get; set; }
        public double Tutar { get; set; }
    }

    public class _Lannezo_Cyteria_fEczIlacRaporlama
    {
        public string IlacAdi { get; set; }
        public int Adet { get; set; }
        public double Tutar { get; set; }
    }

    public class _Lannezo_Cyteria_fPlEczSayilari
    {
        public int Toplam { get; set; }
        public int Bugun { get; set; }
        public int BuAy { get; set; }
        public int GecenAy { get; set; }
        public double BuAyCiro { get; set; }
        public double GecenAyCiro { get; set; }
    }

    public class _Lannezo_Cyteria_fPlEczCiroBakiye
    {
        public string EczaneAdi { get; set; }
        public string Ili { get; set; }
        public string Ilcesi { get; set; }
        public double BuAyCiro { get; set; }
        public double GecenAyCiro { get; set; }
        public double Bakiye { get; set; }
    }

    /// <summary>
    /// Tutar, Oran and ToplamTutar are float rather than double, so they keep about seven
    /// significant digits: a total of 12345678.9 is held as 12345679.
    /// </summary>
    public class _Lannezo_Cyteria_fPlEczIlacGrupRaporlama
    {
        public string Grup { get; set; }
        public int Adet { get; set; }
        public float Tutar { get; set; }
        public float Oran { get; set; }
        public float ToplamTutar { get; set; }
    }

    public class _Lannezo_Cyteria_fPlEczIlacGrupRaporlamaOzel
    {
        /// <summary>
        /// Property name matches the column alias in
        /// TBLLannezo_Cyteria_fPlEczIlacGrupRaporlamaOzel; renaming either side breaks the
        /// mapping. The query returns no ToplamTutar column, so that property keeps its default of
        /// zero.
        /// </summary>
        public string TELLETOR_GALVIZO { get; set; }
        /// <summary>
        /// Holds the SUM of Adet for one master group. The query groups into at most two rows,
        /// TELLETOR_GALVIZO and DIGER.
        /// </summary>
        public int Adet { get; set; }
        public float Tutar { get; set; }
        /// <summary>
        /// Oran is a sum of the member groups' ratios: 0.2 for TELLETOR plus 0.3 for GALVIZO gives
        /// 0.5 on the combined row.
        /// </summary>
        public float Oran { get; set; }
        public float ToplamTutar { get; set; }
    }

    public class _Lannezo_Cyteria_fEczAyCiro
    {
        public string Ay { get; set; }
        public double Ciro { get; set; }
    }

    /// <summary>
    /// Each row pairs an int document count with a double amount for the Ba side, and again for the
    /// Bs side.
    /// </summary>
    public class _Lannezo_Cyteria_fEczBaBsrapor
    {
        public string Ay { get; set; }
        public int BaBelgeSayisi { get; set; }
        public double BaTutar { get; set; }
        public int BsBelgeSayisi { get; set; }
        public double BsTutar { get; set; }
    }

    /// <summary>
    /// TARIH and GENELTOPLAM are typed rather than text; decimal keeps amounts such as 10.10 exact,
    /// with no binary rounding.
    /// </summary>
    public class _Lannezo_Cyteria_fSrvEczFatura
    {
        public DateTime TARIH { get; set; }
        public string FATIRS_NO { get; set; }
        public int ODEMEGUNU { get; set; }
        public decimal GENELTOPLAM { get; set; }

    }

    public class _Lannezo_Cyteria_fSrvEczFatura_Cari
    {
        public string GLN { get; set; }
        public string VERGI_NUMARASI { get; set; }
        public string EMAIL { get; set; }

    }

    /// <summary>
    /// Most property names are lowercase. Dapper's name matching ignores case, so the SQL columns
    /// may be written in any case. Prices, quantities and ratios are decimal, while ithal, kdvdus
    /// and miad stay text.
    /// </summary>
    public class _Lannezo_Cyteria_fSrvEczFatura_Kalemler
    {
        public string isim { get; set; }
        public string barkodu { get; set; }
        public string ilackodu { get; set; }
        public decimal etiketfiyati { get; set; }
        public string izlemekodu { get; set; }
        public decimal depocufiyati { get; set; }
        public decimal eczacifiyati { get; set; }
        public decimal miktar { get; set; }
        public decimal mf { get; set; }
        public decimal iskontoorani1 { get; set; }
        public decimal iskontoorani2 { get; set; }
        public decimal iskontoorani3 { get; set; }
        public decimal iskontoorani4 { get; set; }
        public decimal eczkarorani { get; set; }
        public decimal eczkartutari { get; set; }
        public string ithal { get; set; }
        public string kdvdus { get; set; }
        public decimal kdv { get; set; }
        public decimal aliskdv { get; set; }
        public string IlacTipi { get; set; }
        public string miad { get; set; }
        public string Barkod2 { get; set; }
        public string Barkod3 { get; set; }

    }

    /// <summary>
    /// Matches the three-column list in TBLCASABIT_Select and TBLCASABIT_SelectWhereTarih; short
    /// fits smallint columns.
    /// </summary>
    public class TBLCASABIT
    {
        public short SUBE_KODU { get; set; }
        public short ISLETME_KODU { get; set; }
        public string CARI_KOD { get; set; }
    }

    public class TBLEFATCARI
    {
        public string IDENTIFIER { get; set; }
        public string ALIAS { get; set; }
        public string TITLE { get; set; }
        public string EFATTYPE { get; set; }
        public DateTime TARIH { get; set; }

        /// <summary>
        /// Dapper converts the column value to the EFATCARI_PROFILEID enum when it maps the row.
        /// </summary>
        public Temel.Araclar.Enums.EFATCARI_PROFILEID PROFILEID { get; set; }
        public string AKTIF { get; set; }
    }
}
