/*
 * Contract for a function plugin: name, WorkflowDataType return type, overload strings and
 * description, run through Execute with untyped arguments, reporting via SendMessage.
 */
namespace WorkflowPlugin
{
    public interface IWfPluginBasic
    {
        string FunctionName { get; }

        WorkflowDataType ReturnType { get; }

        string[] Overloads { get; }

        string Description { get; }

        object Execute(object[] Parameter);

        event SendMessageDelegate SendMessage;
    }

}
