/*
 * Entity model for one parameter: a ParametreTuru kind plus class name, object name, value and
 * description strings.
 */
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Temel.Entity.Models
{
    public class _Lannezo_Tml_tParametre : TemelModel
    {
        public ParametreTuru ParametreTuru { get; set; }
        public string SinifAdi { get; set; }
        public string NesneAdi { get; set; }
        public string NesneDegeri { get; set; }
        public string NesneAciklama { get; set; }
    }
}
