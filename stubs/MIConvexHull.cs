// Stand-in for the MIConvexHull library's TriangulationCell (MIConvexHull): src/ keeps only its
// interfaces, which name this type in a constraint. Empty.
namespace MIConvexHull
{
	public abstract class TriangulationCell<TVertex, TCell>
		where TCell : TriangulationCell<TVertex, TCell>
	{
	}
}
