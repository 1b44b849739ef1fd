namespace Mystique.Infrastructure.ApplicationInfo;

/// <summary>
/// The segments of the file version that GetVersion can give.
/// </summary>
public enum FileVersion
{
    Major,
    Minor,
    Build,
    Revision
}

/// <summary>
/// The segments of the assembly (product) version that GetVersion can give.
/// </summary>
public enum ProductVersion
{
    Major,
    Minor,
    Build,
    Revision
}
