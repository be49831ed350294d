/*
 * Loads prefabs from Resources by building a folder path from a ResourseType, caching each loaded
 * prefab in m_PrefabTable under that path and returning a fresh instance. For BigBall an optional
 * subfolder is inserted, so (BigBall, "Ball1", "Red") reads "BigBall/Red/Ball1". SetPrefabTable
 * can replace the whole cache. LoadJson reads text assets under Json/, switching to the
 * En-suffixed file when the game language is English.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ResourseMgr : SingleClass<ResourseMgr> {
    public Hashtable m_PrefabTable = new Hashtable();

    public void SetPrefabTable(Hashtable PrefabTable)
    {
        m_PrefabTable = PrefabTable;
    }

    //加载资源的方法
    public GameObject LoadResource(ResourseType type, string name, string prename= "")
    {
        StringBuilder nameStr = new StringBuilder();

        switch (type)
        {
            case ResourseType.BigBall:
                nameStr.Append("BigBall/");
                if(prename != string.Empty)
                {
                    nameStr.Append(prename).Append("/");
                }
                break;
            case ResourseType.SmallBall:
                nameStr.Append("SmallBall/");
                break;
            case ResourseType.TeShu:
                nameStr.Append("TeShu/");
                break;
            case ResourseType.Effects:
                nameStr.Append("Effects/");
                break;
            default:
                break;
        }
        nameStr.Append(name);


        GameObject LoadObj = null;
        // A path is added only when it is absent, so Add never meets a duplicate key; a failed
        // load is cached as null.
        if (m_PrefabTable.Count > 0 && m_PrefabTable.Contains(nameStr.ToString()))
        {
            LoadObj = m_PrefabTable[nameStr.ToString()] as GameObject;
        }
        else
        {
            //直接用Resources.Load(路径)实例化资源
            LoadObj = Resources.Load(nameStr.ToString()) as GameObject;
            m_PrefabTable.Add(nameStr.ToString(), LoadObj);
        }








        GameObject backObj = GameObject.Instantiate(LoadObj);
        if (type != ResourseType.Json)
        {
            int NameIndex = name.IndexOf("/");
            if (NameIndex == -1)
            {
                backObj.name = name;
            }
            else
            {
                // The instance is named after the text past the first slash: "Red/Ball1" gives
                // "Ball1", and "a/b/c" gives "b/c".
                backObj.name = name.Substring(name.IndexOf("/") + 1);
            }
        }
        return backObj;
    }

    public string LoadJson(string name)
    {
        if (SingleClass<GameInit>.Instance.CurLange == LanguageType.En)
        {
            name = name + "En";
        }
        StringBuilder nameStr = new StringBuilder();
        nameStr.Append("Json/").Append(name);
        TextAsset curJSontext = Resources.Load(nameStr.ToString()) as TextAsset;
        return curJSontext.text;
    }

}
