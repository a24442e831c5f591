namespace WorkflowData {
    public interface IWorkflowElement {
        WorklflowElementTypeEnum ElementType { get; }
        string Title { get; set; }
    }
}
