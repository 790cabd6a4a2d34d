/*
 * Shows the park layout as one Image per child of parent, filling child i from slot i of
 * ParkDataManager: the slot gets the noneImage sprite if it is flagged empty, otherwise the toy's
 * own sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ParkPreviewManager : MonoBehaviour
{
    [SerializeField]
    Transform parent;//設置されているおもちゃの親
    List<Image> toys;//設置されているおもちゃ
    [SerializeField]
    Sprite noneImage;

    void Awake()
    {
        toys = new List<Image>();

        for (int i = 0; i < parent.childCount; i++)
        {

            Image toy = parent.GetChild(i).GetComponent<Image>();
            toys.Add(toy);
        }
    }

    public void SetUp()
    {
        // Loops over the preview images, so parent must have no more children than the park has
        // slots.
        for (int i = 0; i < toys.Count; i++)
        {
            List<ToyData> toysInPark = ParkDataManager.instance.GetToysInPark();
            if (ParkDataManager.instance.CheckNone(i))
            {
                toys[i].sprite = noneImage;
            }
            else
            {
                toys[i].sprite = toysInPark[i].GetToySprite();
            }
        }
    }



}
