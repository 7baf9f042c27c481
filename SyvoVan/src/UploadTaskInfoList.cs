/*
 * A named list type, registered as a known type for task-list results.
 */
using System.Collections.Generic;

namespace SyvoVan
{
    public class UploadTaskInfoList : List<UploadTaskInfo>
    {
    }
}
