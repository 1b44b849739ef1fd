namespace Mystique.UI.Converters.Traffic;

/// <summary>
/// Specific keeps a fixed unit where no larger one applies; Calculated picks the unit from the
/// value and shows it.
/// </summary>
public enum MetricType
{
    Specific,
    Calculated
}
