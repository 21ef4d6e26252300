// Stand-in for the Opsive Third Person Controller: items, inventory, character and camera controllers (plain; nothing computes).
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public class ItemType
    {
        public string Name;
    }

    public class Item : MonoBehaviour
    {
        public string ItemName;
        public Transform HandTransform;
        public ItemType ItemType;
    }

    public class Inventory : MonoBehaviour
    {
        private readonly Dictionary<ItemType, int> counts = new Dictionary<ItemType, int>();

        public Item CurrentPrimaryItem { get; private set; }

        public int GetItemCount(ItemType type, bool primaryItem, bool includeLoaded)
        {
            // primaryItem and includeLoaded are ignored, so there is one count per type, and a
            // null type or one never picked up gives 0. Opsive's inventory takes both flags into
            // account.
            return type != null && counts.TryGetValue(type, out int count) ? count : 0;
        }

        public void PickupItem(ItemType type, int amount)
        {
            counts[type] = GetItemCount(type, true, true) + amount;
        }

        public void EquipItem(Item item)
        {
            CurrentPrimaryItem = item;
            EventHandler.ExecuteEvent<Item>(gameObject, "OnInventoryPrimaryItemChange", item);
        }
    }

    public class RigidbodyCharacterController : MonoBehaviour
    {
        public bool Aiming { get; set; }

        public bool CanUseIK(int layer)
        {
            return true;
        }

        public bool CanUseItem()
        {
            return true;
        }

        public bool IndependentLook()
        {
            return false;
        }
    }

    public class CameraController : MonoBehaviour
    {
        // The point the camera looks at.
        public Vector3 TargetLookPosition()
        {
            return transform.position + transform.forward * 10f;
        }
    }

    public static class Utility
    {
        public static Camera FindCamera(GameObject character)
        {
            return Camera.main;
        }
    }
}
