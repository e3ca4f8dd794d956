/*
 * Holds one file-system change for handlers: the kind of change, the current paths and name,
 * whether it is a directory, and the previous paths and name for a rename.
 */
namespace SOLNOTEC.Support
{
    public class SOLNOTECFileEvent
    {
        private SOLNOTECFileChange changeValue;
        private string fullPathValue, relativePathValue, folderValue, nameValue;
        private bool isDirectoryValue;
        private string oldFullPathValue, oldRelativePathValue, oldNameValue;

        public SOLNOTECFileEvent()
        {
        }

        public SOLNOTECFileChange change { get => changeValue; set => changeValue = value; }
        public string fullPath { get => fullPathValue; set => fullPathValue = value; }
        public string relativePath { get => relativePathValue; set => relativePathValue = value; }
        public string folder { get => folderValue; set => folderValue = value; }
        public string name { get => nameValue; set => nameValue = value; }
        public bool isDirectory { get => isDirectoryValue; set => isDirectoryValue = value; }
        public string oldFullPath { get => oldFullPathValue; set => oldFullPathValue = value; }
        public string oldRelativePath { get => oldRelativePathValue; set => oldRelativePathValue = value; }
        public string oldName { get => oldNameValue; set => oldNameValue = value; }

        /// <summary>
        /// A rename shows the old and new relative paths, as in "Renamed: a.txt -&gt; b.txt"; other
        /// kinds show only the relative path, so the old fields matter only for renames.
        /// </summary>
        public override string ToString()
        {
            if (change != SOLNOTECFileChange.Renamed)
                return $"{change}: {relativePath}";
            return $"{change}: {oldRelativePath} -> {relativePath}";
        }
    }
}
