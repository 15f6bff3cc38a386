/*
 * Accepts drops of Draggable sprites and, when the dragged sprite's name equals this zone's
 * fieldname, unlocks and starts the matching field. The slot comes from the first character of
 * this GameObject's name, so zone objects are expected to be named starting with a digit from 1 to
 * 6. A successful drop stores progress in PlayerPrefs, calls LevelSelection.buttonallow and
 * playfield, sets the Draggable's rightplace flag so its end-drag handler leaves it alone, and
 * hides it. assignField is a separate path that records which crop goes on which of four fields in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    LevelSelection ls;
    /// <summary>
    /// Name that the dragged sprite must carry for a drop on this zone to count; set in the
    /// Inspector.
    /// </summary>
    public string fieldname;
    // Start is called before the first frame update
    public void Start()
    {
        // Finds the first LevelSelection in the scene once; OnDrop calls into it on every
        // successful drop.
        ls = FindObjectOfType<LevelSelection>();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
      
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      
    }

    public void OnDrop(PointerEventData eventData)
    {
        Draggable d = eventData.pointerDrag.GetComponent<Draggable>();
        print(d.Sprite[0].name);
        print(gameObject.name);
        string whichfield = gameObject.name;
        // Takes the first character of the zone's name as the slot; for example, a zone named
        // "3Field" gives "3". Substring(0, 1) throws on an empty name, so every zone needs a name
        // at least one character long.
        string fieldDigit = whichfield.Substring(0, 1);
        print("index" + fieldDigit);
        // LHand is written on every drop, whether or not the sprite matched.
        PlayerPrefs.SetInt("LHand", 1);
        // Each of the six blocks does the same steps for one slot: digit N stores Field = N, calls
        // buttonallow(N-1, true), writes FarmNLock = 1, calls playfield(N-1), marks the draggable
        // as placed and hides it. For example, a matching sprite dropped on a zone whose name
        // starts with "4" sets Field 4, calls buttonallow(3, true), writes Farm4Lock and calls
        // playfield(3). A name mismatch or a first character outside 1 to 6 changes nothing except
        // LHand.
        if (fieldname == d.Sprite[0].name && fieldDigit == "1")
        {
            PlayerPrefs.SetInt("Field", 1);
            print("yes");
            ls.buttonallow(0, true);
            PlayerPrefs.SetInt("Farm1Lock", 1);
            ls.playfield(0);
            // Set before OnEndDrag runs, so Draggable does not tween the sprite back home.
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }
        if (fieldname == d.Sprite[0].name && fieldDigit == "2")
        {
            PlayerPrefs.SetInt("Field", 2);
            ls.buttonallow(1, true);
            PlayerPrefs.SetInt("Farm2Lock", 1);
            ls.playfield(1);
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }
        if (fieldname == d.Sprite[0].name && fieldDigit == "3")
        {
            PlayerPrefs.SetInt("Field", 3);
            ls.buttonallow(2, true);
            PlayerPrefs.SetInt("Farm3Lock", 1);
            ls.playfield(2);
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }
        if (fieldname == d.Sprite[0].name && fieldDigit == "4")
        {
            PlayerPrefs.SetInt("Field", 4);
            ls.buttonallow(3, true);
            PlayerPrefs.SetInt("Farm4Lock", 1);
            ls.playfield(3);
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }
        if (fieldname == d.Sprite[0].name && fieldDigit == "5")
        {
            PlayerPrefs.SetInt("Field", 5);
            ls.buttonallow(4, true);
            PlayerPrefs.SetInt("Farm5Lock", 1);
            ls.playfield(4);
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }
        if (fieldname == d.Sprite[0].name && fieldDigit == "6")
        {
            PlayerPrefs.SetInt("Field", 6);
            ls.buttonallow(5, true);
            PlayerPrefs.SetInt("Farm6Lock", 1);
            ls.playfield(5);
            d.rightplace = true;
            d.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Records a crop on one of four fields. Field = (slot - 1) * 6 + crop number, where the crop
    /// numbers are Wheat 1, Corn 2, Sugercane 3, Tomato 4, Carrot 5 and Cabbage 6, and FarmNLockF
    /// stores the crop number. For example, Tomato on slot "3" gives 2 * 6 + 4 = 16, with
    /// Farm3LockF = 4. Crop strings must match exactly, including the spelling "Sugercane". Inside
    /// this method the fieldname parameter hides the class field of the same name.
    /// </summary>
    public void assignField(string crop,string fieldname)
    {
        switch (crop)
        {
            case "Wheat":
                // A slot other than "1" to "4", or an unlisted crop, writes nothing at all.
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 1);
                        PlayerPrefs.SetInt("Farm1LockF", 1);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 7);
                        PlayerPrefs.SetInt("Farm2LockF", 1);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 13);
                        PlayerPrefs.SetInt("Farm3LockF", 1);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 19);
                        PlayerPrefs.SetInt("Farm4LockF", 1);
                        break;
                }
                break;
            case "Corn":
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 2);
                        PlayerPrefs.SetInt("Farm1LockF", 2);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 8);
                        PlayerPrefs.SetInt("Farm2LockF", 2);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 14);
                        PlayerPrefs.SetInt("Farm3LockF", 2);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 20);
                        PlayerPrefs.SetInt("Farm4LockF", 2);
                        break;
                }
                break;
            case "Sugercane":
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 3);
                        PlayerPrefs.SetInt("Farm1LockF", 3);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 9);
                        PlayerPrefs.SetInt("Farm2LockF", 3);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 15);
                        PlayerPrefs.SetInt("Farm3LockF", 3);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 21);
                        PlayerPrefs.SetInt("Farm4LockF", 3);
                        break;
                }
                break;
            case "Tomato":
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 4);
                        PlayerPrefs.SetInt("Farm1LockF", 4);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 10);
                        PlayerPrefs.SetInt("Farm2LockF", 4);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 16);
                        PlayerPrefs.SetInt("Farm3LockF", 4);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 22);
                        PlayerPrefs.SetInt("Farm4LockF", 4);
                        break;
                }
                break;
            case "Carrot":
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 5);
                        PlayerPrefs.SetInt("Farm1LockF", 5);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 11);
                        PlayerPrefs.SetInt("Farm2LockF", 5);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 17);
                        PlayerPrefs.SetInt("Farm3LockF", 5);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 23);
                        PlayerPrefs.SetInt("Farm4LockF", 5);
                        break;
                }
                break;
            case "Cabbage":
                switch (fieldname)
                {
                    case "1":
                        PlayerPrefs.SetInt("Field", 6);
                        PlayerPrefs.SetInt("Farm1LockF", 6);
                        break;
                    case "2":
                        PlayerPrefs.SetInt("Field", 12);
                        PlayerPrefs.SetInt("Farm2LockF", 6);
                        break;
                    case "3":
                        PlayerPrefs.SetInt("Field", 18);
                        PlayerPrefs.SetInt("Farm3LockF", 6);
                        break;
                    case "4":
                        PlayerPrefs.SetInt("Field", 24);
                        PlayerPrefs.SetInt("Farm4LockF", 6);
                        break;
                }
                break;
        }
        // Reads Field back from PlayerPrefs, so when no case matched this logs the earlier value,
        // or 0 if Field was never set.
        print("fieldno:" + PlayerPrefs.GetInt("Field"));
      
    }
    IEnumerator onoffObj(bool obj,bool value,float time)
    {
        yield return new WaitForSeconds(time);
        obj = value;
    }

}
