/*
 * A list of multi-file upload items, with a helper that builds each item from a local file's
 * relative path and size plus the file offset, block offset and block length the caller passes in.
 */
using System.Collections.Generic;
using Brivavia.Common;

namespace Brivavia.Settings
{
    public class RequestSettingsUploadMultiFileItemList: List<RequestSettingsUploadMultiFileItem>
    {
        internal void Add(FileLocal f, long fileOffset, long blockOffset, int blockLength)
        {
            Add(new RequestSettingsUploadMultiFileItem()
                    {
                        FilePath = f.RelativePath
                        , FileSize = f.Size
                        , FileOffset = fileOffset
                        , BlockOffset = blockOffset
                        , BlockSize = blockLength
                    });
        }
    }
}
