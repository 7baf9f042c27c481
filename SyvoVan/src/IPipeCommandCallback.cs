/*
 * Callbacks the service pushes to the client for upload progress, messages and task status; all
 * are one-way, so the service does not wait.
 */
using System.ServiceModel;

namespace SyvoVan
{
    [ServiceContract]
    public interface IPipeCommandCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnUploadProgress(int taskID, long bytesPosition, long bytesTotal);

        [OperationContract(IsOneWay = true)]
        void OnMessage(string message);

        [OperationContract(IsOneWay = true)]
        void OnUploadStatusChanged(UploadTaskInfo x);
    }
}
