namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {
    }
}
