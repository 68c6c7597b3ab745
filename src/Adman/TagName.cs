/*
 * Lists eight tag names as enum values for the Adman namespace.
 */
namespace Adman
{
	public enum TagName
	{
		CompanionAds, Duration, Impression, Creative, TrackingEvents, StaticResource, MediaFiles, Extensions
	}
}
