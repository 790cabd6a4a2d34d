/*
 * Shows the current local time and a support text. The text lists each toy's collected count, then
 * a blank line, then each cat's luck level, in the order the data managers return their IDs.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SupportPanel : MonoBehaviour
{
    [SerializeField]
    Text TimeText;

    [SerializeField]
    Text DataText;

    void Start()
    {
        TimeText.text = DateTime.Now.ToString();

        SetUp();
    }

    void SetUp()
    {
        string str = string.Empty;

        List<ToyData.ToyID> toyList = new List<ToyData.ToyID>();
        toyList = ToyDataManager.instance.GetToyIDs();

        for(int i = 0; i < toyList.Count; i++)
        {
            int a = CollectToyNum.instance.LoadToyNum(toyList[i]);
            // Each value is followed by a comma; for example, counts 2, 0 and 5 give "2,0,5,".
            str = str + a + ",";
        }
        str = str + "\n\n";

        List<NekoData.NekoId> nekoList = new List<NekoData.NekoId>();
        nekoList = NekoDataManager.instance.GetNekoIDs();

        for(int i = 0; i < nekoList.Count; i++)
        {
            int a = CollectNekoNumManager.instance.LoadNekoLuckLevel(nekoList[i]);
            str = str + a + ",";
        }

        DataText.text = str;
    }
}
