namespace MIConvexHull
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a mesh in n-dimensional space.
    /// </summary>
    /// <typeparam name="TVertex"></typeparam>
    /// <typeparam name="TCell"></typeparam>
    public interface ITriangulation<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
    {
        /// <summary>
        /// Gets the cells contained in the triangulation.
        /// </summary>
        IEnumerable<TCell> Cells { get; }
    }
}
