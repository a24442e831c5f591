/*
 * Carries download progress to event handlers: total size and bytes received so far, both fixed at
 * construction, plus a Cancel flag that handlers may set and the raiser can read back.
 */
using System;

namespace BraroTro
{
    public class DownloadProgressEventArgs : EventArgs
    {
        private Int64 _fileSize;
        private Int64 _downloadadBytes;
        private Boolean _cancel;

        public DownloadProgressEventArgs()
        {
            _fileSize = 0;
            _downloadadBytes = 0;
            _cancel = false;
        }

        /// <summary>
        /// Chains to the parameterless constructor so Cancel starts false; sizes are stored
        /// unchecked.
        /// </summary>
        public DownloadProgressEventArgs(Int64 FileSize, Int64 DownloadedBytes) : this()
        {
            _fileSize = FileSize;
            _downloadadBytes = DownloadedBytes;
        }

        public Int64 FileSize { get { return _fileSize; } }
        public Int64 DownloadedBytes { get { return _downloadadBytes; } }
        public Boolean Cancel { get { return _cancel; } set { _cancel = value; } } 
    }
}
