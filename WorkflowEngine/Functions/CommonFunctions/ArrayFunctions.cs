/*
 * Workflow functions that change or query a string list passed as the first argument: they append,
 * clear, remove by index, search and sort. Each class exposes its script name, signatures, return
 * type and a validity date as properties. Execute does the work: it runs the inherited parameter
 * count check, then casts the first argument to List<string>. The list is changed in place, and
 * the return value only reports the outcome, such as a new count, a found index or a success flag.
 * A first argument that is not a List<string> throws an InvalidCastException at the cast.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Adds a element to the array
    /// </summary>
    public class ArrayAdd : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Fügt ein Element am Ende des Arrays hinzu und gibt die neue Anzahl Einträge zurück";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ArrayAdd";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ArrayAdd(Array, Element)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Integer;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0170;

        /// <summary>
        /// Constrcutor
        /// </summary>
        public ArrayAdd() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var arrayVariable = (List<string>)Parameter[0];
            // The element is stored as its string form, so the number 5 is added as "5". A null
            // argument throws here, before the list is touched.
            var element = Parameter[1].ToString();
            arrayVariable.Add(element);
            // Returns the count after the add, e.g. 3 when the list held two items before.
            return arrayVariable.Count;
        }
    }

    /// <summary>
    /// Remove all items from the list
    /// </summary>
    public class ArrayClear : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Entfernt alle Elemente aus dem Array";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ArrayClear";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ArrayClear(Array)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0140;

        /// <summary>
        /// Constrcutor
        /// </summary>
        public ArrayClear() : base()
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

            // The list is emptied through this reference, not replaced by a new list.
            var arrayVariable = (List<string>)Parameter[0];
            arrayVariable.Clear();
            // Always returns true, and clearing an already empty list is not an error.
            return true;
        }
    }

    /// <summary>
    /// Removes a item at the given index
    /// </summary>
    public class ArrayRemoveAt : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Entfernt das Elemente am angegebenen Index aus dem Array";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ArrayRemoveAt";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ArrayRemoveAt(Array, Index)" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0140;

        /// <summary>
        /// Constrcutor
        /// </summary>
        public ArrayRemoveAt() : base()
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

            var arrayVariable = (List<string>)Parameter[0];
            int index = GetInteger(Parameter[1]);
            // Out-of-range indexes, negative ones included, return false instead of letting
            // RemoveAt throw. For a list of three items, only 0, 1 and 2 remove anything.
            if (index >= 0 && index < arrayVariable.Count)
            {
                arrayVariable.RemoveAt(index);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Search in Array
    /// </summary>
    public class ArraySearch : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Sucht nach einem Eintrag in einem Array und gibt den Index zurück";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ArraySearch";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ArraySearch(Array, SearchText)", "ArraySearch(Array, SearchText, StartIndex)", "ArraySearch(Array, SearchText, StartIndex, [Exact|Start|End|Part])" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Integer;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0141;

        /// <summary>
        /// Constrcutor
        /// </summary>
        public ArraySearch() : base()
        {
            SetMinMaxParameterCount(2, 4);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var arrayVariable = (List<string>)Parameter[0];
            // The search text is lowercased once so the exact and part modes can compare it with
            // lowercased entries. The start and end modes compare case-insensitively through
            // StringComparison instead.
            string varFilter = Parameter[1].ToString().ToLower();
            int startIndex = 0;
            if (Parameter.Length > 2)
            {
                // Optional start index; entries before it are never examined.
                startIndex = Convert.ToInt32(Parameter[2]);
            }

            // The mode defaults to exact when only two or three arguments are given. A given mode
            // is lowercased, so "Start" and "START" both select the start case.
            string filterart = "exact";
            if (Parameter.Length > 3)
            {
                filterart = Parameter[3].ToString().ToLower();
            }

            int gefunden = -1;
            // Scans forward from startIndex and keeps -1 if nothing matches, which includes a
            // startIndex at or past the end. Example: for ["Apple","Banana","Bandana"], search
            // "BAN", start 0 and mode start, index 0 fails and index 1 matches, so 1 is returned
            // and Bandana is never reached.
            for (int i = startIndex; i < arrayVariable.Count; i++)
            {
                switch (filterart)
                {
                    case "exact":
                        if (arrayVariable[i].ToLower() == varFilter)
                        {
                            gefunden = i;
                        }

                        break;
                    case "start":
                        if (arrayVariable[i].StartsWith(varFilter, StringComparison.InvariantCultureIgnoreCase))
                        {
                            gefunden = i;
                        }

                        break;
                    case "end":
                        if (arrayVariable[i].EndsWith(varFilter, StringComparison.InvariantCultureIgnoreCase))
                        {
                            gefunden = i;
                        }

                        break;
                    case "part":
                        if (arrayVariable[i].ToLower().Contains(varFilter))
                        {
                            gefunden = i;
                        }

                        break;
                    // Any unknown mode string falls back to the same comparison as "exact".
                    default:
                        if (arrayVariable[i].ToLower() == varFilter)
                        {
                            gefunden = i;
                        }

                        break;
                }

                // Stops at the first hit, so the lowest matching index is returned, not the last.
                if (gefunden >= 0)
                {
                    break;
                }
            }

            return gefunden;
        }
    }

    /// <summary>
    /// Sort the array
    /// </summary>
    public class ArraySort : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string Description => "Fügt ein Element am Ende des Arrays hinzu und gibt die neue Anzahl Einträge zurück";

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ArraySort";

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ArraySort(Array, \"asc|desc\")" };

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0170;

        /// <summary>
        /// Constrcutor
        /// </summary>
        public ArraySort() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        /// <summary>
        /// Execute function
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var arrayVariable = (List<string>)Parameter[0];
            var direction = Parameter[1].ToString().ToLower();
            // Sorts ascending with the default string comparer, then reverses for desc. For
            // example, [b, a, c] becomes [a, b, c] and then [c, b, a]. Any other direction word
            // leaves the list ascending.
            arrayVariable.Sort();
            if (direction.ToLower() == "desc")
            {
                arrayVariable.Reverse();
            }

            // Returns true in both directions; the sorted result is in the passed list itself.
            return true;
        }
    }
}
