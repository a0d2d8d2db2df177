/*
 * Chooses where HataLogYaz writes: a database row or the text log.
 */
namespace Valrinor.Temel.Araclar
{
    public enum HataLogYazTuru
    {
        Database = 1,
        TextFile = 2
    }
}
