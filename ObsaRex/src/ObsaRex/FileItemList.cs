/*
 * Named list type of FileItem with no members beyond List's own.
 */
using System.Collections.Generic;

namespace ObsaRex
{
    class FileItemList : List<FileItem>
    {
        public FileItemList()
        {
            
        }
    }
}
