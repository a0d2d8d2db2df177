/*
 * Abstract base that gives each entity model an integer Id and a Silindi flag.
 */
namespace Valrinor.Temel.Entity.Models
{
    public abstract class TemelModel
    {
        public int Id { get; set; }
        public bool Silindi { get; set; }
    }
}
