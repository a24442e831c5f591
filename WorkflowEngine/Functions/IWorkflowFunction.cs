/*
 * Defines the contract every workflow script function implements, plus enums that group and type
 * functions. A function describes its name, overloads, return type and group through properties.
 * It reaches the host's variables, tables, datasets, messages and UI commands by raising the
 * events declared here. Data files, timestamps, database objects and Büro+ objects are offered
 * through members paired with Need flags.
 */
using System;
using System.Collections.Generic;
using BpApplication;
using WorkflowData;

namespace WorkflowEngineNS.Functions
{
    public enum FunctionGroupEnum
    {
        Common,
        Vorgang,
        Form,
        Plugin,
        None
    }

    public enum FunctionTypeEnum
    {
        Script,
        Menu,
        System
    }

    public interface IWorkflowFunction
    {
        event MessageEventHandler MessageEvent;

        event BaseFunction.GetVariableValueDelegate GetVariableValueEvent;

        event BaseFunction.SetVariableValueDelegate SetVariableValueEvent;

        event BaseFunction.VariableExistsDelegate VariableExistsEvent;

        event BaseFunction.GetTableDataDelegate GetTableDataEvent;

        event BaseFunction.GetBpDatasetDelegate GetBpDatasetEvent;

        event BaseFunction.GetOleDbDataDelegate GetOleDbDataEvent;

        event BaseFunction.SpecialFunctionDelegate SpecialFunctionEvent;

        event WorkFormUICommandEventHandler UICommandEvent;

        string FunctionName { get; }

        FunctionGroupEnum FunctionGroup { get; }

        VarType ReturnType { get; }

        string[] Overloads { get; }

        string Description { get; }

        DateTime ValidDate { get; }

        object Execute(object[] Parameter);

        bool IsUICommand { get; }

        /// <summary>
        /// Each Need flag pairs with the setter or properties after it and marks which
        /// host-supplied data this function uses.
        /// </summary>
        bool NeedDataFiles { get; }
        void SetDataFiles(Dictionary<string, IDataFile> DataFiles);

        bool NeedLastExecutionTimestamp { get; }
        DateTime LastExecutionTimestamp { get; set; }

        bool NeedDatabaseObjects { get; }
        Dictionary<string, OleDbDataClass> DatabaseObjects { get; set; }

        bool NeedBueroPlusDataObjects { get; }
        Dictionary<string, BPDataClass> BueroPlusDataObjects { get; set; }
        Dictionary<string, BpTable> BueroPlusDetailTables { get; set; }

        string UserName { get; set; }
    }
}
