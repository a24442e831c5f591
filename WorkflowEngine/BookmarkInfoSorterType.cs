/*
 * Declares the sort orders available for bookmark information, currently only one.
 */
namespace WorkflowEngineNS
{
	public enum BookmarkInfoSorterType
	{
		ArtNrArtNrMain
	}
}
