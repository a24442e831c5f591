/*
 * Workflow function that returns the Filename of the opened file registered under the key
 * "inputfile", either as stored or reduced to its bare name. With no arguments, the stored value
 * is returned; a first argument that converts to false strips the directory. If no such file is
 * open, an empty string is returned.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    class FileGetInputFileName : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt den Filenamen von \"InputFile\" zurück. Wird der Parameter \"WithPath\" auf true gesetzt, wird der Dateiname inkl. Pfad zurückgegeben."; }
        }

        public string FunctionName
        {
            get { return "FileGetInputFileName"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetInputFileName(WithPath)" };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }
        public DateTime ValidDate
        {
            get { return dateV0144; }
        }
        public override bool NeedDataFiles
        {
            get { return true; }
        }
        public object Execute(object[] Parameter)
        {
            // No argument counts are registered and CheckParameterCount is never called, so a call
            // with zero arguments is accepted.
            bool blnWithPath = true;
            if (Parameter.Length != 0)
            {
                // Convert.ToBoolean accepts a Boolean or the strings "true" and "false" in any
                // case; other strings throw a FormatException.
                blnWithPath = Convert.ToBoolean(Parameter[0]);
            }

            if (_files.ContainsKey("inputfile"))
            {
                // The variable holds Filename exactly as stored in the entry, and it is returned
                // unchanged when blnWithPath is true.
                string strFilenameWithoutPath = (_files["inputfile"]).Filename;
                if (blnWithPath)
                {
                    return strFilenameWithoutPath;
                }
                else
                {
                    return Path.GetFileName(strFilenameWithoutPath);
                }
            }
            return string.Empty;
        }
    }
}
