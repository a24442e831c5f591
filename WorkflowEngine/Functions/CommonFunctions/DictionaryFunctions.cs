using System;
using System.Collections.Generic;
using System.Linq;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Clear all contents from a dictionary
    /// </summary>
    public class DictionaryClear : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Entfernt alle Elemente aus einem Dictionary";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DictionaryClear";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DictionaryClear(Dictionary)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0169;

        /// <summary>
        /// Constructor
        /// </summary>
        public DictionaryClear() : base()
        {
            AddPossibleParameterCount(1);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The dictionary is cleared in place. The return value is always true.
            var dictionaryVariable = (Dictionary<string, object>)Parameter[0];
            dictionaryVariable.Clear();
            return true;
        }
    }

    /// <summary>
    /// Returns true if a element exists
    /// </summary>
    public class DictionaryContainsKey : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Prüft ob ein Key in einem Dictionary bereits vorhanden ist oder nicht";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DictionaryContainsKey";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DictionaryContainsKey(Dictionary, Key)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0169;

        /// <summary>
        /// Constructor
        /// </summary>
        public DictionaryContainsKey() : base()
        {
            AddPossibleParameterCount(2);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dictionaryVariable = (Dictionary<string, object>)Parameter[0];
            // The key is stringified, so 7 and "7" find the same entry. Case sensitivity depends
            // on the comparer the dictionary was created with.
            var key = Parameter[1].ToString();
            return dictionaryVariable.ContainsKey(key);
        }
    }

    /// <summary>
    /// Returns the keys to the existing dicitonary
    /// </summary>
    public class DictionaryGetKeys : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Gibt alle Keys als Array zurück";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DictionaryGetKeys";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DictionaryGetKeys(Dictionary)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Array;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0170;

        /// <summary>
        /// Constructor
        /// </summary>
        public DictionaryGetKeys() : base()
        {
            AddPossibleParameterCount(1);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dictionaryVariable = (Dictionary<string, object>)Parameter[0];
            // The keys are copied into a new list. Adding to or removing from that array leaves
            // the dictionary unchanged.
            return dictionaryVariable.Keys.ToList<string>();
        }
    }

    /// <summary>
    /// Returns the values to the existing dicitonary
    /// </summary>
    public class DictionaryGetValues : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Gibt alle Values als Array zurück";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DictionaryGetValues";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DictionaryGetValues(Dictionary)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Array;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0170;

        /// <summary>
        /// Constructor
        /// </summary>
        public DictionaryGetValues() : base()
        {
            AddPossibleParameterCount(1);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dictionaryVariable = (Dictionary<string, object>)Parameter[0];
            // Dictionary enumerates Values in the same order as Keys, so index i here matches
            // index i of DictionaryGetKeys for an unchanged dictionary.
            var valueList =  dictionaryVariable.Values.ToList<object>();
            var returnList = new List<string>(valueList.Count);

            foreach (var item in valueList)
            {
                // Null values become empty strings rather than being skipped. This keeps the count
                // equal to the dictionary's count and the positions aligned with the keys.
                if (item != null)
                {
                    // Non-string values are stored as their ToString text, so 42 becomes "42".
                    returnList.Add(item.ToString());
                }
                else
                {
                    returnList.Add(string.Empty);
                }
            }
            return returnList;
        }
    }

    /// <summary>
    /// Removes a item from the dictionary
    /// </summary>
    public class DictionaryRemove : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Entfernt einen Eintrag aus einem Dictionary";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DictionaryRemove";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DictionaryRemove(Dictionary, Key)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0169;

        /// <summary>
        /// Constructor
        /// </summary>
        public DictionaryRemove() : base()
        {
            AddPossibleParameterCount(2);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var dictionaryVariable = (Dictionary<string, object>)Parameter[0];
            string key = Parameter[1].ToString();
            // A missing key returns false and leaves the dictionary as it was. An existing key
            // returns true once it is removed.
            if (dictionaryVariable.ContainsKey(key))
            {
                dictionaryVariable.Remove(key);
                return true;
            }
            return false;
        }
    }
}
