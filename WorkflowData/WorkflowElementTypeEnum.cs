namespace WorkflowData {
    public enum WorklflowElementTypeEnum {
        Trigger = 0,
        Worker
    }
}
