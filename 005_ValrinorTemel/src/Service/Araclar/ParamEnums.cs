namespace Valrinor.Temel.Service.Araclar
{
	using System.ComponentModel;

	/// <summary>
	/// Holds the setting choices as nested enums; each enum's DefaultValue attribute names its
	/// default member.
	/// </summary>
	public class ParamEnums
	{
		public ParamEnums()
		{ }

        #region [ EParameters ]

        #region [ Anasayfada_Gorunumu ]
        /// <summary>
        /// Anasayfada görünmesi istenilen sayfa
        /// </summary>
        [Description("Anasayfada görünmesi istenilen sayfa")]
        [DefaultValue((int)Anasayfada_Gorunumu.Default)]
        public enum Anasayfada_Gorunumu
        {
            /// <summary>
            /// Default Anasayfa
            /// </summary>
            [DefaultValue("Anasayfa.aspx")]
            Default = 0,
            /// <summary>
            /// Anasayfada Grid Gosterilsin
            /// </summary>
            [DefaultValue("GridAnasayfa.aspx")]
            Gridli = 1,
            /// <summary>
            /// Anasayfada Dashboard Gosterilsin
            /// </summary>
            [DefaultValue("DashboardAnasayfa.aspx")]
            Dashboardlu = 2
        }
        #endregion

        #region [ Sirket_Secilsin_Mi ]
        /// <summary>
        /// Şirket Seçilebilir Olsun Mu?
        /// </summary>
        [Description("Şirket Seçilebilir Olsun Mu?")]
        [DefaultValue((int)Sirket_Secilsin_Mi.Evet)]
        public enum Sirket_Secilsin_Mi
        {
            /// <summary>
            /// Evet
            /// </summary>
            [Description("Evet")]
            Evet = 1,
            /// <summary>
            /// Hayir
            /// </summary>
            [DefaultValue("Hayır")]
            Hayır = 0
        }
        #endregion
        #endregion
    }
}
