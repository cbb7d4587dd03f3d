/*
 * MonoBehaviour that gets the DataSaveFactory instance on Start, initializes it with this
 * component, and loads level data. SavaData builds a SyncDataObject by hand, imports it into a new
 * Data_Level, and saves that through the factory.
 */
using UnityEngine;
using UnityEngine.UI;

using VELVADOR.Save_Data;

public class gameDB : MonoBehaviour
{
    public Button Queray;
    public Button Save;
    public Button Change;

    public DataSaveFactory _dataFactory;
    // Start is called before the first frame update
    void Start()
    {
        _dataFactory = DataSaveFactory.Instance;
        _dataFactory.Init(this);
        QueryData();
    }

    // Update is called once per frame
    void Update()
    {
    }

    static int saveCount = 0;
    public void QueryData()
    {
        Data_Level data =  _dataFactory.LoadLevel();
    }

    public void SavaData()
    {
        saveCount++;
        Data_Level data = new Data_Level();
        SyncDataObject dd = new SyncDataObject();
        dd.SetValue(0, 1);
        dd.SetValue(1, 200);
        SyncDataObject tmp = new SyncDataObject();
        SyncDataObject tmp1 = new SyncDataObject();
        tmp1.SetValue(0, 1);
        tmp1.SetValue(1, 2004);
        // Keys the child record by its own value at key 0, in the same way that Data_Level.Export
        // keys level records by LevelID.
        tmp.SetValue(tmp1.GetInt(0), tmp1);

        dd.SetValue(2, tmp);
        data.Import(dd);

        _dataFactory.SaveLevel(data);
    }

    public void ChangeData()
    {
    }

}
