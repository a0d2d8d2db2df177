namespace Valrinor.Temel.Mongo.Models
{
    /// <summary>
    /// Siparişlerde ve alım süreçlerinde gömülü taşınan müşteri belgesi.
    /// </summary>
    public class Musteri : MnBase
    {
    }
}
