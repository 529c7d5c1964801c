/*
 * Keeps a shared list of recorded object groups, each with saved light colors. Clear destroys the
 * recorded objects that still exist, except those whose ObjectData type is GoPosition, and empties
 * both this list and TopUI.allGameObjects.
 */
#pragma warning disable 0628,0114,0108
using UnityEngine;
using System.Collections.Generic;
using XLua;
public class RecallManager{
    private struct ObjData
    {
        public GameObject[] gos;
        //用于撤销灯光的光颜色
        public Color[][] lastLightColorValue;
    }
    private static RecallManager Instance;
    private List<ObjData> list;
    public RecallManager()
    {
        this.list = new List<ObjData>();
    }

    public static RecallManager GetInstance()
    {
        if (RecallManager.Instance == null)
        {
            RecallManager.Instance = new RecallManager();
        }
        return RecallManager.Instance;
    }

    public void Clear()
    {
        for (int i = 0; i < this.list.Count; i++)
        {
            if (this.list[i].gos != null && this.list[i].gos.Length > 0)
            {
                for (int j = 0; j < this.list[i].gos.Length; j++)
                {
                    // Every non-null recorded object must carry ObjectData. GoPosition objects
                    // survive Clear, but they are dropped from the list anyway.
                    if (this.list[i].gos[j] != null && this.list[i].gos[j].GetComponent<ObjectData>().type != ObjectData.MeshType.GoPosition)
                    {
                        GameObject.Destroy(this.list[i].gos[j]);
                    }
                }
            }
        }
        this.list.Clear();
        TopUI.allGameObjects.Clear();

    }
}
