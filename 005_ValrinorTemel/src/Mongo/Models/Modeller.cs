/*
 * Holds an empty Modeller class, ViewResult with a code, a barcode and a decimal balance, and
 * Cast, which groups an Ilaclar, a Kampanya, a stock count and a flag.
 */
namespace Valrinor.Temel.Mongo.Models
{
    public class Modeller
    {



    }

    public class ViewResult
    {
        public string STOK_KODU { get; set; }
        public string BARKOD1 { get; set; }
        public decimal BAKIYE { get; set; }
    }
    public class Cast
    {
        public string Id { get; set; }
        public Ilaclar tilacBilgileri { get; set; }
        public Kampanya fKampanya { get; set; }
        public long Stok { get; set; }
        public bool MuadilMi { get; set; }
    }
}
