using Mystique.Configuration;

namespace Mystique.Application;

/// <summary>
///     Provides access to carrier-specific information.
/// </summary>
public interface ICarrierIdProvider
{
    string CurrentValue { get; set; }

    string DefaultValue { get; }

    void RestoreCarrierIdToDefault();

    bool IsCurrentCarrierEqualToDefault();
}

/// <summary>
/// The default is fixed at construction, while CurrentValue can be reassigned freely and restored
/// later.
/// </summary>
public class CarrierIdProvider : ICarrierIdProvider
{
    private readonly string defaultValue;

    public CarrierIdProvider(string carrierId)
    {
        defaultValue = carrierId;
        CurrentValue = carrierId;
    }

    public string CurrentValue { get; set; }

    public string DefaultValue => defaultValue;

    public void RestoreCarrierIdToDefault()
    {
        // The property is written only when the value differs, so restoring an unchanged value is
        // a no-op.
        if (CurrentValue != defaultValue)
        {
            CurrentValue = defaultValue;
        }
    }

    public bool IsCurrentCarrierEqualToDefault()
    {
        return CurrentValue == defaultValue;
    }

    public static readonly string CarrierIdPrivacyShield = PangoAuthConfiguration.XProject;
}
