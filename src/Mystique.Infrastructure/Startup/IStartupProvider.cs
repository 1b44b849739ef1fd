using System.Threading.Tasks;

namespace Mystique.Infrastructure.Startup
{
    public interface IStartupProvider
    {
        void AddToStartup();

        Task AddToStartupAsync();

        void RemoveFromStartup();

        Task RemoveFromStartupAsync();

        bool ReadStartupSetting();

        Task<bool> ReadStartupSettingAsync();
    }
}
