namespace MIConvexHull
{
    #region IVertex interface

    /// <summary>
    /// Represent a single point in the n-dimensional space.
    /// </summary>
    public interface IVertex
    {
        /// <summary>
        /// Gets the Coordinates of the point.
        /// </summary>
        double[] Position { get; }
    }

    #endregion
}
