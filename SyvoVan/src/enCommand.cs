namespace SyvoVan
{
    /// <summary>
    /// Команды к слой-клиенту (загрузки)
    /// </summary>
    public enum enCommand { Empty, FilesToGroup, UploadQueue, History, AddToGroup, UploadGroup, UploadFile, StartupOn, StartupOff, Upload, FirstRun, Shutdown }
}
