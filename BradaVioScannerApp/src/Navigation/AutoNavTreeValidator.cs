/*
 * Checks a loaded AutoNavigationTree by walking each root-to-leaf path of selection nodes and
 * passing down whether a data file was already seen; a path fails if a second data file appears on
 * it.
 */
namespace BradaVio.ScannerApp.Navigation
{
    class AutoNavTreeValidator
    {
        /// <summary>
        /// Ensures there can only ever be one vehicle file per navigation path.
        /// </summary>
        public bool Validate(AutoNavigationTree tree)
        {
            return OnlyOneDataFilePerPath(tree.RootSelectionNode, false);
        }

        private bool OnlyOneDataFilePerPath(SelectionNode currentNode, bool dataFileInPreviousPath)
        {
            bool dataFileInCurrentPath = (currentNode.DataFile != null);
            if (dataFileInCurrentPath)
            {
                if (dataFileInPreviousPath)
                    return false;
            }

            if (currentNode.SelectionList == null)
            {
                // A leaf reports whether its path held a data file, so a path with none also
                // fails: a root and a leaf that both lack data-file make Validate return false.
                return dataFileInPreviousPath || dataFileInCurrentPath;
            }

            foreach (SelectionNode childNode in currentNode.SelectionList.ChildNodes)
            {
                if (!OnlyOneDataFilePerPath(childNode, dataFileInPreviousPath || dataFileInCurrentPath))
                    return false;
            }

            return true;
        }
    }
}
