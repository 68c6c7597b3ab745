namespace MIConvexHull
{
    /// <summary>
    /// Defines point translation modes. This options are not used in the main triangulation/convex hull algorithm.
    /// </summary>
    public enum PointTranslationType
    {
        /// <summary>
        /// The input dataset is not translated.
        /// </summary>
        None,

        /// <summary>
        /// If the internal does not contain zero vector, add such vector inside before the nearest neighbor calculation
        /// and remove it afterwards.
        /// </summary>
        TranslateInternal
    }
}
