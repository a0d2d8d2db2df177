/*
 * Holds the SQL text that Dapper callers run. Each query is built once as a public static string
 * when the class is first used. The queries call table-valued functions, stored procedures or
 * scalar functions. Every @name in them must be supplied by the caller's parameter object under
 * the same name. Most queries' result columns feed the model in Modeller that carries the same
 * function or procedure name.
 */
using System.Linq;

namespace Valrinor.Temel.Dapper.Scripts
{
   public static class DpScripts
    {
        public static string TBLCASABIT_Select = string.Format("select {0},{1},{2} from {3}", "SUBE_KODU", "ISLETME_KODU", "CARI_KOD", "TBLCASABIT");
        /// <summary>
        /// KAYITTARIHI is compared with &gt;, so a row stamped exactly at the given time is left
        /// out.
        /// </summary>
        public static string TBLCASABIT_SelectWhereTarih = string.Format("select {0},{1},{2} from {3} where KAYITTARIHI>@KAYITTARIHI", "SUBE_KODU", "ISLETME_KODU", "CARI_KOD", "TBLCASABIT");


        /// <summary>
        /// The column list is spelled out to match the seven properties of
        /// _Lannezo_Cyteria_fCariHareketRaporu; their order does not matter, because mapping is by
        /// name.
        /// </summary>
        public static string TBL_Lannezo_Cyteria_fCariHareketRaporu = string.Format("select {0},{1},{2},{3},{4},{5},{6} from [dbo].[_Lannezo_Cyteria_fCariHareketRaporu] (@CariKodu,@Baslangic,@Bitis,@Sube)", "Aciklama","Alacak","Bakiye","Borc",
                                                                            "FaturaNo","Tarih","Vade");
        public static string TBL_Lannezo_Cyteria_pKapatilmamisFaturalar = string.Format("exec [dbo].[_Lannezo_Cyteria_pKapatilmamisFaturalar] @CariKodu=@CariKodu");
        public static string TBL_Lannezo_Cyteria_pOdenecekFaturalarKK = string.Format("exec [dbo].[_Lannezo_Cyteria_pOdenecekFaturalarKK] @CariKodu=@CariKodu");

        /// <summary>
        /// Iade Fatura
        /// </summary>
        public static string TBL_Lannezo_Cyteria_pIadeFatura = string.Format("exec [dbo].[_Lannezo_Cyteria_pIadeFatura] @FISNO=@FISNO");
        /// <summary>
        /// select * hands back whatever columns the function defines, so a column renamed there
        /// stops filling its model property without any error.
        /// </summary>
        public static string TBL_Lannezo_Cyteria_fCariHareketRaporuDetayFatura = string.Format(" select * from {0} (@BelgeNo)", "_Lannezo_Cyteria_fCariHareketRaporuDetayFatura");
        public static string TBL_Lannezo_Cyteria_fPlEczSayilari = string.Format(" select * from {0} (@PlKodu)", "_Lannezo_Cyteria_fPlEczSayilari");
        public static string TBL_Lannezo_Cyteria_fPlEczIlacRaporlama = string.Format(" select * from {0} (@PlKodu,@ilkTarih,@sonTarih,@eczaneKodu,@tumEczaneler)", "_Lannezo_Cyteria_fPlEczIlacRaporlama");
        public static string TBL_Lannezo_Cyteria_fPlEczCiroBakiye = string.Format(" select * from {0} (@PlKodu)", "_Lannezo_Cyteria_fPlEczCiroBakiye");
        public static string TBLLannezo_Cyteria_fPlEczIlacGrupRaporlama = string.Format(" select * from {0} (@PlKodu,@ilkTarih,@sonTarih,@eczaneKodu,@tumEczaneler)", "_Lannezo_Cyteria_fPlEczIlacGrupRaporlama");
        /// <summary>
        /// Ozel Kovanlar Sorgusu
        /// </summary>
        public static string TBLLannezo_Cyteria_fPlEczIlacGrupRaporlamaOzel = @"select v.MasterGrup AS TELLETOR_GALVIZO ,SUM(v.Adet) AS Adet , SUM(v.Tutar)AS Tutar , SUM(v.Oran) AS Oran FROM(SELECT CASE WHEN Grup = 'TELLETOR' THEN 'TELLETOR_GALVIZO' ELSE CASE WHEN Grup = 'GALVIZO' THEN 'TELLETOR_GALVIZO' ELSE 'DIGER' END END AS MasterGrup, *  FROM dbo._Lannezo_Cyteria_fPlEczIlacGrupRaporlama(@PlKodu,@ilkTarih,@sonTarih,@eczaneKodu,@tumEczaneler)) v GROUP BY v.MasterGrup";
        public static string TBL_Lannezo_Cyteria_fEczAyCiro = string.Format(" select * from {0} (@EczKodu)", "_Lannezo_Cyteria_fEczAyCiro");
        public static string TBL_Lannezo_Cyteria_fEczBaBsrapor = string.Format(" select * from {0} (@CARIKOD,@limit)", "_Lannezo_Cyteria_fEczBaBsrapor");
        public static string TBL_Lannezo_Cyteria_fEczIlacRaporlama = string.Format(" select * from {0} (@ilkTarih,@sonTarih,@eczaneKodu)", "_Lannezo_Cyteria_fEczIlacRaporlama");
        public static string TBL_Lannezo_Cyteria_fSrvEczFatura = string.Format(" select * from {0} (@CariKod,@IlkTarih,@SonTarih)", "_Lannezo_Cyteria_fSrvEczFatura");
        public static string TBL_Lannezo_Cyteria_fSrvEczFatura_Cari = string.Format(" select * from {0} (@CariKodu)", "_Lannezo_Cyteria_fSrvEczFatura_Cari");
        public static string TBL_Lannezo_Cyteria_fSrvEczFatura_Kalemler = string.Format(" select * from {0} (@FaturaNo)", "_Lannezo_Cyteria_fSrvEczFatura_Kalemler");
        /// <summary>
        /// SQL Server requires the dbo. schema prefix when calling a scalar function. The result is
        /// a single column with no name.
        /// </summary>
        public static string TBL_Lannezo_Cyteria_fTavsiyeEdilenCariKod = string.Format(" select dbo._Lannezo_Cyteria_fTavsiyeEdilenCariKod (@BolgeKodu,@Tip)");
        /// <summary>
        /// The empty parentheses are required even though this function takes no arguments.
        /// </summary>
        public static string TBL_Lannezo_Cyteria_fTavsiyeEdilenStokKod = string.Format(" select dbo._Lannezo_Cyteria_fTavsiyeEdilenStokKod()");
    }
}
