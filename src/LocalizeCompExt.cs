using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using GameFramework.Resource;
using UnityGameFramework.Runtime;

/// <summary>
/// 本地化字体组件
/// </summary>
public class LocalizeCompExt : GameFrameworkComponent
{
    /// <summary>
    /// One parameters manager on this object, registered as global so every Localize reads it,
    /// shared by every SetParam call on every text.
    /// </summary>
    LocalizationParamsManager localizationParamsManager;

    private void Start()
    {
        // An existing manager is reused, otherwise one is added. A SetParam call before Start runs
        // finds this field null.
        localizationParamsManager = GetComponent<LocalizationParamsManager>();
        if (localizationParamsManager == null)
            localizationParamsManager = gameObject.AddComponent<LocalizationParamsManager>();
        localizationParamsManager._IsGlobalManager = true;
        localizationParamsManager.DoAutoRegister();
    }


    /// <summary>
    /// 设置I2LocalizeText参数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="param">参数名称</param>
    /// <param name="paramVal">参数值</param>
    public void SetParam(Text _text, string param, string paramVal)
    {
        Localize localize = _text.GetComponent<Localize>();
        if (localize)
        {
            // A null or empty parameter name sets no value and only re-localizes the text.
            if (!string.IsNullOrEmpty(param))
            {
                localizationParamsManager.SetParameterValue(param, paramVal);
            }
            localize.OnLocalize();
        }
        else
        {
            // With no Localize component, an error is logged and the text is left unchanged.
            Log.Error("{0} Not Found I2Localize Compnent,Please Add!", _text.name);
        }
    }


    /// <summary>
    /// 设置I2LocalizeText参数
    /// </summary>
    /// <param name="_text"></param>
    /// <param name="param">参数名称</param>
    /// <param name="paramVal">参数值</param>
    public void SetParam(TMPro.TextMeshProUGUI _text, string param, string paramVal)
    {
        Localize localize = _text.GetComponent<Localize>();
        if (localize)
        {
            if (!string.IsNullOrEmpty(param))
            {
                localizationParamsManager.SetParameterValue(param, paramVal);
            }
            localize.OnLocalize();
        }
        else
        {
            Log.Error("{0} Not Found I2Localize Compnent,Please Add!", _text.name);
        }
    }

    /// <summary>
    /// With no Localize component this does nothing. Changing the term here does not call
    /// OnLocalize.
    /// </summary>
    public void SetLocalizeTerm(GameObject go,string term)
    {
        Localize localize = go.GetComponent<Localize>();
        if (localize != null)
        {
            localize.Term = term;
        }
    }


}
