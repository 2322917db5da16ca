namespace MIConvexHull
{
    /// <summary>
    /// Represents a vertex in n-dimensional space.
    /// </summary>
    public interface IVertex
    {
        /// <summary>
        /// Gets the position of the vertex.
        /// </summary>
        double[] Position { get; }
    }
}
