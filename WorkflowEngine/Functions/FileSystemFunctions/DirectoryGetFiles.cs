/*
 * Two workflow functions that list the entries directly inside a directory: one returns file
 * names, the other returns subdirectory names. Both accept the directory alone or the directory
 * plus a search pattern. They fetch full paths from System.IO.Directory, strip each path down to
 * its last segment and return the result as a List<string>. Subdirectories are not searched, and a
 * missing directory surfaces as the exception thrown by the Directory call.
 */
using System;
using System.Linq;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class DirectoryGetFiles : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt alle Files in einem Verzeichnis zurück"; }
        }

        public string FunctionName
        {
            get { return "DirectoryGetFiles"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "DirectoryGetFiles(Directory)","DirectoryGetFiles(Directory, Filter)" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.Array; }
        }
        public DateTime ValidDate
        {
            get { return dateV0136; }
        }
        public DirectoryGetFiles()
        {
            // Registers the two accepted argument counts, one per overload.
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(2);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strPath = Parameter[0].ToString();
            string[] files = null;
            if (Parameter.Length == 1)
            {
                files = Directory.GetFiles(strPath);
            }
            else
            {
                string filter = Parameter[1].ToString();
                // The filter is a search pattern using the * and ? wildcards, for example "*.csv".
                files = Directory.GetFiles(strPath, filter);
            }
            // Paths are reduced in place to bare names, so "C:\in\a.csv" becomes "a.csv"; callers
            // must join the directory again before opening a file.
            for (int idx = 0; idx < files.Length; idx++ ) files[idx] = Path.GetFileName(files[idx]);
            return files.ToList();
        }
    }

    public class DirectoryGetFolders : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt alle Unterverzeichnisse in einem Verzeichnis zurück"; }
        }

        public string FunctionName
        {
            get { return "DirectoryGetFolders"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "DirectoryGetFolders(Directory)", "DirectoryGetFolders(Directory, Filter)" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.Array; }
        }
        public DateTime ValidDate
        {
            get { return dateV0136; }
        }
        public DirectoryGetFolders()
        {
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(2);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strPath = Parameter[0].ToString();
            string[] folder = null;
            if (Parameter.Length == 1)
            {
                folder = Directory.GetDirectories(strPath);
            }
            else
            {
                string filter = Parameter[1].ToString();
                folder = Directory.GetDirectories(strPath, filter);
            }
            // The returned paths carry no trailing separator, so GetFileName yields the last
            // folder name, for example "C:\in\archive" becomes "archive".
            for (int idx = 0; idx < folder.Length; idx++) folder[idx] = Path.GetFileName(folder[idx]);
            return folder.ToList();
        }
    }
}
