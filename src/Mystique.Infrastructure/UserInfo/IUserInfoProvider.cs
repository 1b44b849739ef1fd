using System;
using System.Threading.Tasks;

namespace Mystique.Infrastructure.UserInfo
{
    public interface IUserInfoProvider
    {
        event EventHandler TrafficLimitExceeded;

        bool IsUnlimited { get; set; }

        long TrafficRemaining { get; set; }

        long TrafficLimit { get; set; }

        bool IsTrafficLimitExceeded { get; set; }

        Task SaveUserInfoToFile(UserInformation userInformation);

        Task SaveUserInfoToFileAsync(UserInformation userInformation);

        UserInformation GetUserInfoFromFile();

        Task<UserInformation> GetUserInfoFromFileAsync();

        void EraseUserInfo();

        Task EraseUserInfoAsync();
    }
}
