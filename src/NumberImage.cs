/*
 * Draws decimal digits as sprites. SetNumber shows one digit's sprite on this object's Image, and
 * the two update methods take one digit of a number by its place value and pass it to another
 * object's NumberImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberImage : MonoBehaviour
{
    [SerializeField] private Sprite[] m_sprite = new Sprite[10];

    public void SetNumber(long num)
    {
        Image image = gameObject.GetComponent<Image>();
        // num indexes the ten sprites, so it must be 0 to 9.
        image.sprite = m_sprite[num];
    }

    public void NumberImageUpadte(long allNum, int digitNum, GameObject[] GetNumber, int arrayNum)
    {
        // digitNum is the place value: allNum 4735 with digitNum 100 gives 47, and then 7.
        long num = allNum;
        num /= digitNum;
        num %= 10;
        NumberImage numrenderer = GetNumber[arrayNum].GetComponent<NumberImage>();
        numrenderer.SetNumber(num);
    }

    public void NumberImageInstanceUpadte(int allNum, int digitNum, GameObject GetNumber)
    {
        int num = allNum;
        num /= digitNum;
        num %= 10;
        NumberImage numrenderer = GetNumber.GetComponent<NumberImage>();
        numrenderer.SetNumber(num);
    }
}
