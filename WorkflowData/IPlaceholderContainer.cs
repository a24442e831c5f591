/*
 * Declares a member that pairs a file name with its placeholder list.
 */
namespace WorkflowData {
    public interface IPlaceholderContainer {
        string Filename { get; set; }
        PlaceholderList Placeholders { get; set; }
    }
}
