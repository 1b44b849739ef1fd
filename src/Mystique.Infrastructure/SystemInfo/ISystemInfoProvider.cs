namespace Mystique.Infrastructure.SystemInfo
{
    public interface ISystemInfoProvider
    {
        string DeviceManufacturer { get; }

        string DeviceOs { get; }

        string DeviceLanguage { get; }

        string OsVersion { get; }

        string Hash { get; }
    }
}
