/*
 * Logger contract with one method that writes a message.
 */
namespace Valrinor.Temel.Araclar
{
    public interface ILog
    {
        void Yaz(string logMessage);
    }
}
