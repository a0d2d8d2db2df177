/*
 * A log document stored in MongoDB, which inherits its id, dates and status from MnBase.
 * MnUnitOfWork.InsertLog fills one with a user id, a JSON dump of an entity and a LogTuru, then
 * stores it through MnRepository.
 */
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Temel.Mongo.Models
{
    /// <summary>
    /// The collection is named Logs, because MnRepository and MnUnitOfWork name every collection
    /// after typeof(T).Name.
    /// </summary>
    public class Logs:MnBase
    {
        ///<summary>
        /// Tanımi
        ///</summary>
        public string Tanimi { get; set; }

        /// <summary>
        /// Aciklama
        /// </summary>
        public string Aciklama { get; set; }

        /// <summary>
        /// DetayliAciklama
        /// </summary>
        public string DetayliAciklama { get; set; }

        ///<summary>
        /// KullaniciId
        ///</summary>
        public string KullaniciId { get; set; }

        ///<summary>
        /// LogTuru
        ///</summary>
        public LogTuru LogTuru { get; set; }

        ///<summary>
        /// İslemTuru
        ///</summary>
        public IslemTuru IslemTuru { get; set; }

        ///<summary>
        /// İslemId
        ///</summary>
        public string IslemId { get; set; }

    }
}
