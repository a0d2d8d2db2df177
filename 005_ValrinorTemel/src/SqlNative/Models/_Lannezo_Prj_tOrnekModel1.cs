/*
 * A plain row model with five fields, four text fields and one decimal.
 */
namespace Valrinor.Temel.SqlNative.Models
{
    public class _Lannezo_Prj_tOrnekModel1
    {
        public string Alan1 { get; set; }

        public string Alan2 { get; set; }

        public string Alan3 { get; set; }

        public decimal Alan4 { get; set; }

        public string Alan5 { get; set; }

    }
}
