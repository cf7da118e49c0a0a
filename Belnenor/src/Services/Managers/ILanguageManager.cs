/*
 * Contract for switching the active language by its name.
 */
namespace Belnenor.Services.Managers
{
    public interface ILanguageManager
    {
        void ChangeLanguage(string name);
    }
}
