namespace MIConvexHull
{
    /// <summary>
    /// Represents a modification that can be applied to points.
    /// </summary>
    public enum PointTranslationType
    {
        /// <summary>
        /// Indicates that no modifcation is applied.
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that points will be shifted away from the origin. This is useful in case
        /// the points are in general position (see: http://en.wikipedia.org/wiki/General_position).
        /// </summary>
        TranslateInternal,
    }
}
