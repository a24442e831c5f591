/*
 * Contract for a configuration plugin: opened through OpenConfiguration, raises GetFields for a
 * table's fields, and supplies name, description and two images.
 */
using System.Drawing;

namespace WorkflowPlugin
{
    public interface IWfPluginConfiguration
    {
        event GetFieldsDelegate GetFields;

        void OpenConfiguration();

        string Name { get; }

        string Description { get; } 

        Image SmallImage { get; }

        Image LargeImage { get; }


    }

}
