using Opsive.ThirdPersonController;
using UnityEngine;

/*	The items the player can equip; the HUD shows the image of the selected one */
public class ItemInventory : MonoBehaviour
{
    public Item[] items;
    public int selectedItem;

    public Item SelectedItem
    {
        get { return items[selectedItem]; }
    }

    public void LeftItem()
    {
        Select((selectedItem + items.Length - 1) % items.Length);
    }

    public void RightItem()
    {
        Select((selectedItem + 1) % items.Length);
    }

    void Select(int index)
    {
        selectedItem = index;
        Transform images = FindObjectOfType<InGameController>().inventoryImageContainer;
        for (int i = 0; i < images.childCount; i++)
        {
            images.GetChild(i).gameObject.SetActive(i == selectedItem);
        }
    }
}
