using System.Collections.Generic;

namespace MIConvexHull
{
    #region Triangulation interface

    /// <summary>
    /// Defines the basic properties of a triangulation.
    /// </summary>
    /// <typeparam name="TVertex">The type of the vertices.</typeparam>
    /// <typeparam name="TCell">The type of the triangulation cells.</typeparam>
    public interface ITriangulation<TVertex, TCell>
        where TVertex : IVertex
        where TCell : TriangulationCell<TVertex, TCell>, new()
    {
        /// <summary>
        /// Gets an enumerator of the triangulation cells.
        /// </summary>
        IEnumerable<TCell> Cells { get; }
    }

    #endregion
}
