namespace VELVADOR.Save_Data
{
    /// <summary>
    /// A save record that turns itself into a SyncDataObject file and back.
    /// </summary>
    public interface ISyncObject
    {
        SyncDataObject Export();
        void Import(SyncDataObject syncData);
    }
}
