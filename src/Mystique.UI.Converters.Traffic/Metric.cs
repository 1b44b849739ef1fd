namespace Mystique.UI.Converters.Traffic;

using System.Runtime.Serialization;

/// <summary>
/// The unit of a traffic value. Each EnumMember value is the format that shows a value in that
/// unit.
/// </summary>
public enum Metric
{
    [EnumMember( Value = "{0:0} B" )]
    Bytes,

    [EnumMember( Value = "{0:0.#} KB" )]
    Kilobytes,

    [EnumMember( Value = "{0:0.#} MB" )]
    Megabytes,

    [EnumMember( Value = "{0:0.##} GB" )]
    Gigabytes,

    [EnumMember( Value = "{0:0.##} TB" )]
    Terabytes
}
