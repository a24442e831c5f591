/*
 * Splits a text at a delimiter string and returns the parts as a List of strings for the workflow.
 */
using BraroTro;
using System;
using System.Linq;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Split : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "splittet eine Zeichenkette an Hand des Delimiters auf und gibt die Teile in einem Array zurück"; }
        }


        public string FunctionName
        {
            get { return "Split"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "Split(Text, Delimiter)" };
            }
        }


        public VarType ReturnType
        {
            get { return VarType.Array; }
        }


        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion


        #region Constructor

        public Split()
        {
            // Exactly two arguments, the text and the delimiter.
            AddPossibleParameterCount(2);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string text = Parameter[0].ToString();
            // The delimiter is used as a string, converted with ToString, so a number or other
            // value works as well.
            string delimiter = Parameter[1].ToString();

            // ToList copies the split result into a new List, keeping the parts in their original
            // order.
            return (text.Split(delimiter).ToList());
        }

        #endregion
    }
}
