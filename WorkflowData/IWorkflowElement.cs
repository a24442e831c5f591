/*
 * Declares what a workflow element exposes: a read-only type and editable title.
 */
namespace WorkflowData {
    public interface IWorkflowElement {
        WorkflowElementTypeEnum ElementType { get; }
        string Title { get; set; }
    }
}
