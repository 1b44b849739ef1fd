/*
 * Holds a byte count and, at construction, picks the largest 1024-based unit in which the count is
 * at least one, or a smaller unit if one is requested. ToString then formats the scaled value.
 * Equality and hashing use only the byte count, so values built with different units compare
 * equal.
 */
namespace Mystique.UI.Converters.Traffic;

using System;
using System.Globalization;

using Extensions;

public readonly struct TrafficValue : IEquatable<TrafficValue>
{
    internal TrafficValue( long bytes, MetricType metricType, Metric specificMetric )
    {
        Bytes = bytes;
        MetricType = metricType;
        SpecificMetric = specificMetric;
        var terabytes = bytes / 1099511627776.0;

        // The checks run from largest to smallest, so a requested unit takes effect only when no
        // larger unit reaches one. For example, 3221225472 bytes gives 3.0 gigabytes even when
        // megabytes were requested.
        if( terabytes >= 1.0 || SpecificMetric.Equals( Metric.Terabytes ) && MetricType.Equals( MetricType.Specific ) )
        {
            Value = terabytes;
            Metric = Metric.Terabytes;
            return;
        }

        var gigabytes = bytes / 1073741824.0;

        if( gigabytes >= 1.0 || SpecificMetric.Equals( Metric.Gigabytes ) && MetricType.Equals( MetricType.Specific ) )
        {
            Value = gigabytes;
            Metric = Metric.Gigabytes;
            return;
        }

        var megabytes = bytes / 1048576.0;

        if( megabytes >= 1.0 || SpecificMetric.Equals( Metric.Megabytes ) && MetricType.Equals( MetricType.Specific ) )
        {
            Value = megabytes;
            Metric = Metric.Megabytes;
            return;
        }

        var kilobytes = bytes / 1024.0;

        if( kilobytes >= 1.0 || SpecificMetric.Equals( Metric.Kilobytes ) && MetricType.Equals( MetricType.Specific ) )
        {
            Value = kilobytes;
            Metric = Metric.Kilobytes;
            return;
        }

        // Below 1024 bytes, with no larger unit requested, the raw count is kept.
        Metric = Metric.Bytes;
        Value = bytes;
    }

    internal long Bytes { get; }

    MetricType MetricType { get; }

    Metric Metric { get; }

    Metric SpecificMetric { get; }

    double Value { get; }

    public static bool operator ==( TrafficValue left, TrafficValue right ) => left.Equals( right );

    public static bool operator !=( TrafficValue left, TrafficValue right ) => !left.Equals( right );

    /// <summary>
    /// The cast truncates the long, so different counts can collide, but equal counts always hash
    /// alike.
    /// </summary>
    public override int GetHashCode() => (int)Bytes;

    public override bool Equals( object? obj )
    {
        if( obj is not TrafficValue other )
            return false;

        return other.Bytes.Equals( Bytes );
    }

    public bool Equals( TrafficValue other ) =>
        Bytes.Equals( other.Bytes );

    public override string ToString()
    {
        // Any type other than Calculated prints the value rounded to a whole number with no unit.
        // Calculated uses the unit's enum string as the format pattern, with the value in place of
        // {0}.
        if( !MetricType.Equals( MetricType.Calculated ) )
        {
            return string.Format( CultureInfo.InvariantCulture, format: "{0:0}", Value );
        }
        else
        {
            return string.Format( CultureInfo.InvariantCulture, Metric.ToEnumString(), Value );
        }
    }
}
