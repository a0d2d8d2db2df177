/*
 * Base class for user controls that need the signed-in user. One helper hides markup for standard
 * users, judged from the forms ticket, and another looks up the user's full name by the numeric id
 * held in the identity name.
 */
using System.Web.Security;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Web.Classes;

namespace Valrinor.Web.UserControls
{
    public class BaseUserControlPage : System.Web.UI.UserControl
    {
        /// <summary>
        /// Plain "StandartKullanici" users get an inline style that hides the markup. Every other type gets
        /// an empty string, which leaves it visible.
        /// </summary>
        protected string ModulYetkileri()
        {
            using (new EFUnitOfWork(new EFContext()))
            {
                string kullaniciTuru = ((FormsIdentity)Page.User.Identity).Ticket.UserData;
                if (kullaniciTuru == KullaniciTuru.StandartKullanici.ToString())
                {
                    return "style='display:none;'";
                }
                return "";
            }
        }

        /// <summary>
        /// Opens its own unit of work on every call and returns TamAdi from the user row whose id
        /// is parsed from the identity name.
        /// </summary>
        public string GetUserName()
        {
            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Tml_tKullanici> kullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                int kullaniciId = BaseUtils.strToInt(Page.User.Identity.Name);
                return kullaniciRepository.GetById(kullaniciId).TamAdi;
            }
        }
    }
}
