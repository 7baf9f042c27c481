/*
 * Declares the duplex service contract clients call, with IPipeCommandCallback as the channel the
 * service uses to call back. The ServiceKnownType attributes let the serializer handle these types
 * inside operations, including values boxed in the object-valued args dictionary.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace SyvoVan
{
    [ServiceContract(CallbackContract = typeof(IPipeCommandCallback))]
    [ServiceKnownType(typeof(UploadTaskInfo))]
    [ServiceKnownType(typeof(enCommand))]
    [ServiceKnownType(typeof(enTaskStatus))]
    [ServiceKnownType(typeof(UploadTaskInfoList))]
    public interface IPipeCommand
    {
        /// <summary>
        /// One-way: the caller gets no reply and no service fault back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Command(enCommand cmdName, IDictionary<string, object> args);

        [OperationContract]
        bool Subscribe();

        [OperationContract]
        bool Unsubscribe();

        [OperationContract]
        bool HelloWorld();

        [OperationContract]
        bool IsAuthorized();

        [OperationContract]
        string GetVersion();

        [OperationContract]
        int? UploadFile(string filePath);

        [OperationContract]
        int?[] UploadFileList(string[] filePath);

        [OperationContract]
        UploadTaskInfo GetFileInfo(int fileID);

        [OperationContract]
        string[] GetFileListGroup();

        [OperationContract]
        UploadTaskInfoList GetTaskListUpload();

        [OperationContract]
        UploadTaskInfoList GetTaskListHistory();

    }
}
