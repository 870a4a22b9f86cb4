/*
 * Shows a cheats panel after a sequence of left and right button taps, but only if the cloud
 * balance sheet has cheats turned on. When GBNHZinit reports that loading is done, EnableCheats
 * reads the "_AllAppsParameters" sheet and sets cheatsIsActive from the row named "cheats". Each
 * right tap runs Count, and Update keeps the panel and the static onCheats flag on while breake is
 * at least 5 and cheats are active.
 */
using LANRIDOR;
using System.Collections.Generic;
using UnityEngine;

public class ScriptForCheats : MonoBehaviour
{
    public int countL; // нажатия левой кнопкой
    public int countR; // нажатия правой кнопкой
    public int count;
    public int breake;
    public GameObject cheats;
    public static bool onCheats;

   [Header("Подгружать значения из облака (лист по имени gameObject'а")]
    public bool useCloudData;
    public bool cheatsIsActive;

    public void LeftButton()
    {
        countL += 1;
    }

    void Start()
    {
       // The sheet is read whatever bool the callback passes.
       GBNHZinit.AddOnLoadListener(EnableCheats);
    }

    void EnableCheats(bool f)
    {
        var cheatsBalance = LANRIDORCloud.ReadSheet<BaseCloudData>(GameManager.balanceSheetId, "_AllAppsParameters");


        if (cheatsBalance != null)
        {
            var list = new List<BaseCloudData>(cheatsBalance);
            if(list != null)
            {
                var settings = list.Find(o => o.name.Equals("cheats"));

                if(settings != null)
                {
                    // Any nonzero value turns cheats on; a missing sheet or row leaves the flag as
                    // it was.
                    cheatsIsActive = settings.value == 0 ? false : true;
                }
            }
        }
    }

    public void RightButton()
    {
        countR += 1;
        Count();
    }
    void Count()
    {
        if(countL > 0 && countR > 0)
        {
           // A right tap advances breake when the left taps are a multiple of the right taps; for
           // example, L=2,R=1 and then L=2,R=2 both give 0, while L=3,R=2 gives 1 and resets all
           // counters. count keeps its old value when either counter is 0.
           count = countL % countR;
        }


        switch (count)
        {
            case 0:
                breake++;
                break;

            default:
                countL = 0;
                countR = 0;
                breake = 0;
                break;
        }
    }
    void Update()
    {
        // The panel state is rewritten every frame, and breake drops only on a reset.
        if(breake >= 5 && cheatsIsActive)
        {
            cheats.SetActive(true);
            onCheats = true;
        }

        else
        {
            cheats.SetActive(false);
            onCheats = false;
        }
    }

}
