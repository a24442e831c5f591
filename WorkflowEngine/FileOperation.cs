/*
 * Copies, moves and deletes single files so that each call returns a bool instead of throwing. A
 * missing source gives false without logging anything, and any exception from the file system is
 * logged through Utility.LogError under the same event id and also gives false.
 */
using System.IO;
using BraroTro;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Collection of functions for File Operation
    /// </summary>
    public static class FileOperation
    {
        /// <summary>
        /// Kopieren File
        /// </summary>
        /// <param name="source">Quelle</param>
        /// <param name="destination">Ziel</param>
        /// <returns>war erfolgreich</returns>
        public static bool FileCopy(string source, string destination)
        {
            // The source check sits before the try, so a missing file is reported as false but
            // never logged.
            if (!File.Exists(source)) { return false; }
            try
            {
                // The true argument lets the copy overwrite an existing destination.
                File.Copy(source, destination, true);
                return true;
            }
            catch (System.Exception ex)
            {
                Utility.LogError(ex, $"Error FileCopy\r\nsource: {source}\r\ndestination: {destination}", Utility.EventIdEnum.WorkflowEngine30037);
                return false;
            }
        }

        /// <summary>
        /// Verschieben File
        /// </summary>
        /// <param name="source">Quelle</param>
        /// <param name="destination">Ziel</param>
        /// <returns>war erfolgreich</returns>
        public static bool FileMove(string source, string destination)
        {
            if (!File.Exists(source)) { return false; }
            try
            {
                // Full paths are compared ignoring case, so moving a file onto itself counts as
                // success; without this check the delete below would remove the source.
                if (string.Equals(Path.GetFullPath(source), Path.GetFullPath(destination), System.StringComparison.OrdinalIgnoreCase)) { return true; }
                // File.Move does not overwrite, so an existing destination is deleted before the
                // move.
                if (File.Exists(destination)) { File.Delete(destination); }
                File.Move(source, destination);
                return true;
            }
            catch (System.Exception ex)
            {
                Utility.LogError(ex, $"Error FileMove\r\nsource: {source}\r\ndestination: {destination}", Utility.EventIdEnum.WorkflowEngine30037);
                return false;
            }
        }

        /// <summary>
        /// Löschen File
        /// </summary>
        /// <param name="source">Quelle</param>
        /// <returns>war erfolgreich</returns>
        public static bool FileDelete(string source)
        {
            if (!File.Exists(source)) { return false; }
            try
            {
                File.Delete(source);
                return true;
            }
            catch (System.Exception ex)
            {
                Utility.LogError(ex, $"Error FileDelete\r\nFilename: {source}", Utility.EventIdEnum.WorkflowEngine30037);
                return false;
            }
        }

    }
}
