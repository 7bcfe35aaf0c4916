/*
 * Shows one reward as an icon and a count text. Each Init overload turns its input into a sprite
 * and a string and then calls the sprite-and-text Init. Show and Hide switch the icon and the text
 * objects together.
 */
using GeneralPackage.Scripts.Inventory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RewardItemCell : MonoBehaviour
{
    [SerializeField] private Image _iconItem;
    [SerializeField] private TextMeshProUGUI _numberItem;

    public void Init(Sprite icon, string text)
    {
        _iconItem.sprite = icon;
        _numberItem.text = text;
    }

    public void Init(ItemInstance item)
    {
        var icon = item.ItemAsset.Sprite;
        var text = item.Count.ToString();
        Init(icon, text);
    }

    public void Init(ItemAsset itemAsset, double quantity, string prefix = "", string postfix = "")
    {
        var icon = itemAsset.Sprite;
        // The quantity uses default double formatting, so prefix "x" and quantity 2.5 give "x2.5".
        var text = $"{prefix}{quantity}{postfix}";

        Init(icon, text);
    }

    public void Show()
    {
        _iconItem.gameObject.SetActive(true);
        _numberItem.gameObject.SetActive(true);
    }

    public void Hide()
    {
        _iconItem.gameObject.SetActive(false);
        _numberItem.gameObject.SetActive(false);
    }
}
